namespace MailClient.UI.Mail;

public class GenericHandler
{
}
