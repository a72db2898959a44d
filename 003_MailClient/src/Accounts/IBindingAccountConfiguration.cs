namespace MailClient.Accounts;

public interface IBindingAccountConfiguration
{
}
