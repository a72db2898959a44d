using MailClient.Accounts;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>
/// What a source of autodiscovery found for an address: the status, the account it sets up (when
/// Ok), the provider's note and the address of the service that answered (or asked to sign in).
/// </summary>
public class AutoDiscoverResult
{
	/// <summary>Nothing was found.</summary>
	public static AutoDiscoverResult NotFound { get; } = new AutoDiscoverResult(AutoDiscoverStatus.NotFound);

	public AutoDiscoverResult(AutoDiscoverStatus status, IAccountConfiguration? identity = null, string? note = null, Uri? uri = null)
	{
		Status = status;
		Identity = identity!;
		Note = note;
		Uri = uri;
	}

	public AutoDiscoverStatus Status { get; }

	/// <summary>The account configuration found; null unless the status is Ok.</summary>
	public IAccountConfiguration Identity { get; }

	public string? Note { get; }

	/// <summary>The service that answered: where a redirect points, or which asked for a sign-in.</summary>
	public Uri? Uri { get; }

	/// <summary>The address the lookup should go on with after a Redirect; null for others.</summary>
	public MailClient.Mail.MailAddress? RedirectAddress { get; init; }

	/// <summary>True when the source knows that no other source can find the address (its domain does not exist).</summary>
	public bool StopsLoop { get; init; }

	public override string ToString() => Status.ToString();
}
