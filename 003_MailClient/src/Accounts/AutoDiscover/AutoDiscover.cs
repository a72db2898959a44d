namespace MailClient.Accounts.AutoDiscover;

public class AutoDiscover
{
}
