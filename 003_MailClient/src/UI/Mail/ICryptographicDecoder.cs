namespace MailClient.UI.Mail;

public interface ICryptographicDecoder
{
}
