namespace MailClient.Accounts.AutoDiscover;

public class AutoDiscoverRequest
{
}
