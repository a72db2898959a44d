namespace MailClient.Accounts;

public interface IIMAccount
{
}
