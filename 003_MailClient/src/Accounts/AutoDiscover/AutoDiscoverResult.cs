namespace MailClient.Accounts.AutoDiscover;

public enum AutoDiscoverResult
{
	NotFound,
	ResultStatus,
}
