namespace MailClient.Mail;

public interface IMimePart
{
}
