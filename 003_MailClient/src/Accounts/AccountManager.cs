namespace MailClient.Accounts;

public class AccountManager
{
}
