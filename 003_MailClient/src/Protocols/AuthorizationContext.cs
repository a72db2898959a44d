namespace MailClient.Protocols;

/// <summary>Marks the errors that an account's authorization clears.</summary>
public class AuthorizationContext
{
}
