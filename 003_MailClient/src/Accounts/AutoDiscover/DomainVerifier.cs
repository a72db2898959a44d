namespace MailClient.Accounts.AutoDiscover;

public class DomainVerifier
{
}
