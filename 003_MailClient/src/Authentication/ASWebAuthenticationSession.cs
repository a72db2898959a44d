namespace MailClient.Authentication;

public class ASWebAuthenticationSession
{
}
