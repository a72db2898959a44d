namespace MailClient.ProviderManagement.OAuth;

public static class OAuthResult
{
}
