namespace MailClient.Mail;

public interface IMail
{
}
