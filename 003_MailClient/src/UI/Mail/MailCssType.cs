namespace MailClient.UI.Mail;

public class MailCssType
{
}
