namespace MailClient.Mail;

public interface IMailEnvelope
{
}
