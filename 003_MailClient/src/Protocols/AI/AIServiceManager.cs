namespace MailClient.Protocols.AI;

public class AIServiceManager
{
}
