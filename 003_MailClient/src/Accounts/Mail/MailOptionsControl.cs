namespace MailClient.Accounts.Mail;

public class MailOptionsControl
{
}
