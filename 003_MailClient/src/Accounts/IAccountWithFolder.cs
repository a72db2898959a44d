namespace MailClient.Accounts;

public interface IAccountWithFolder
{
}
