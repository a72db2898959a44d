namespace MailClient.Accounts;

public interface IAccount
{
}
