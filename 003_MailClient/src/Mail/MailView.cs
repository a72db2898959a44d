namespace MailClient.Mail;

public class MailView
{
}
