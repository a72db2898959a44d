namespace MailClient.UI.Mail;

public class CommonOperations
{
}
