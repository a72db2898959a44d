namespace MailClient.Accounts.AutoDiscover;

public class Provider
{
}
