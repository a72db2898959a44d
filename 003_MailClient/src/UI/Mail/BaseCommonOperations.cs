namespace MailClient.UI.Mail;

public class BaseCommonOperations
{
}
