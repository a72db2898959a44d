namespace MailClient.UI.Mail;

public interface IWebBrowserEx
{
}
