namespace MailClient.Accounts.AutoDiscover;

public interface IAutoDiscoverInteractionController
{
}
