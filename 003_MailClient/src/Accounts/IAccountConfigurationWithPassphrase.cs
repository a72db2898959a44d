namespace MailClient.Accounts;

public interface IAccountConfigurationWithPassphrase
{
}
