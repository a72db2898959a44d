namespace MailClient.Accounts;

public class AccountUtils
{
}
