namespace MailClient.Mail;

public interface ITranslation
{
}
