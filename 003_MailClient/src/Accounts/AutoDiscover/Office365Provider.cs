namespace MailClient.Accounts.AutoDiscover;

public class Office365Provider
{
}
