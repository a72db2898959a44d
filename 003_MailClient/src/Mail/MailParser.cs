namespace MailClient.Mail;

public class MailParser
{
}
