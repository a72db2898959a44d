namespace MailClient.Accounts.AutoDiscover;

public interface IAutoDiscoverUIController
{
}
