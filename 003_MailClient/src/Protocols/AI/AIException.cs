namespace MailClient.Protocols.AI;

public class AIException : Exception
{
}
