namespace MailClient.Mail;

public class MessageIdCollection
{
}
