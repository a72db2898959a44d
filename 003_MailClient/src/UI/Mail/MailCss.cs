namespace MailClient.UI.Mail;

public class MailCss
{
}
