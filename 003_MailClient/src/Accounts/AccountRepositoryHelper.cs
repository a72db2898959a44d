namespace MailClient.Accounts;

public class AccountRepositoryHelper
{
}
