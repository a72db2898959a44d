namespace MailClient.Authentication;

public class OAuth2NetworkCredential
{
}
