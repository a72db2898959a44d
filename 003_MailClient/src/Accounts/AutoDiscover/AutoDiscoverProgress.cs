namespace MailClient.Accounts.AutoDiscover;

public class AutoDiscoverProgress
{
}
