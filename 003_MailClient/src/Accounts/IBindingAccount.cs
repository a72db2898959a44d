namespace MailClient.Accounts;

public interface IBindingAccount
{
}
