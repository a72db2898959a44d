namespace MailClient.Accounts.AutoDiscover;

public enum AutoDiscoverResultStatus
{
	Success,
}
