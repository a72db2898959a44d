namespace MailClient.Protocols;

public class AuthorizationRequiredException : Exception
{
}
