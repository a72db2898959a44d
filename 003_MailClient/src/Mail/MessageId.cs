namespace MailClient.Mail;

public class MessageId
{
}
