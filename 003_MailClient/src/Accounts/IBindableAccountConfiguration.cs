namespace MailClient.Accounts;

public interface IBindableAccountConfiguration
{
}
