using MailClient.Accounts;

namespace MailClient.Protocols;

/// <summary>An account must be authorized again (its OAuth grant expired or was withdrawn).</summary>
public class AuthorizationRequiredException : Exception
{
	public AuthorizationRequiredException(IAccount account, string message)
		: base(message)
	{
		Account = account;
	}

	public IAccount Account { get; }
}
