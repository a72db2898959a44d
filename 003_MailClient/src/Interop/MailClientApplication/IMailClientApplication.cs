namespace MailClient.Interop.MailClientApplication;

public interface IMailClientApplication
{
}
