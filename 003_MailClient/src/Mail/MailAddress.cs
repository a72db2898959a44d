namespace MailClient.Mail;

public class MailAddress
{
}
