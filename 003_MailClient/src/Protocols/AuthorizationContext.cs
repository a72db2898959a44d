namespace MailClient.Protocols;

public class AuthorizationContext
{
}
