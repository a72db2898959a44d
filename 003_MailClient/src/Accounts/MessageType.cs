namespace MailClient.Accounts;

public class MessageType
{
}
