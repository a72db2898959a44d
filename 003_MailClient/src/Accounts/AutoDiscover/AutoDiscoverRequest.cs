using System.Net;
using MailClient.Mail;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>One lookup asked of a source: the address, the sign-in to send and who to ask.</summary>
public class AutoDiscoverRequest
{
	public AutoDiscoverRequest(MailAddress emailAddress, ICredentials? credentials, IAutoDiscoverUIController? uiController, bool savePassword)
	{
		EmailAddress = emailAddress;
		Credentials = credentials;
		UIController = uiController;
		SavePassword = savePassword;
	}

	public MailAddress EmailAddress { get; }

	/// <summary>The sign-in sent to services that ask for one; null to send none.</summary>
	public ICredentials? Credentials { get; }

	/// <summary>Asks the user; null when the lookup runs without a window.</summary>
	public IAutoDiscoverUIController? UIController { get; }

	public bool SavePassword { get; }

	/// <summary>The domain of the address (the part after '@').</summary>
	public string Domain => EmailAddress.Host;
}
