namespace MailClient.Accounts;

public interface IAccountConfigurationWithOAuth
{
}
