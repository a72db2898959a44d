namespace MailClient.UI.Mail;

public class TranslateHelper
{
}
