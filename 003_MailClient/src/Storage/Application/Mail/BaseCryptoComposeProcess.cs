namespace MailClient.Storage.Application.Mail;

public class BaseCryptoComposeProcess
{
}
