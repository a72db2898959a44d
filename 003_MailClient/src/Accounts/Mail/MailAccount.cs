namespace MailClient.Accounts.Mail;

public class MailAccount
{
}
