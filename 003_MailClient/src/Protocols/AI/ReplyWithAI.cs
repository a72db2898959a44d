namespace MailClient.Protocols.AI;

public class ReplyWithAI
{
}
