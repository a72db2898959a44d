namespace MailClient.Accounts;

public class CredentialsConfiguration
{
}
