namespace MailClient.Accounts;

public class OAuthHelperBase
{
}
