namespace MailClient.Accounts;

public interface IBindableAccount
{
}
