namespace MailClient.Accounts.Mail;

public class MailAccountConfiguration
{
}
