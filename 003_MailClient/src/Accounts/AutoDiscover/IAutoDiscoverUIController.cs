using System.Threading;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>What autodiscovery asks of the user while it runs.</summary>
public interface IAutoDiscoverUIController
{
	/// <summary>The answer to whether a sign-in may be sent to a host.</summary>
	public enum SendCredentialsResult
	{
		Always,
		Never,
		Cancel
	}

	/// <summary>The progress shown while <paramref name="provider"/> works.</summary>
	AutoDiscoverProgress GetProgressRunning(Provider provider);

	(bool proceed, string username, string password, bool savePassword) OnRequestCredentials(string initialUsername, bool initialSavePassword, CancellationToken cancellationToken);

	bool OnRetryWithDifferentCredentials(CancellationToken cancellationToken);

	(SendCredentialsResult sendCredentials, bool verify) OnSendCredentialsPrompt(string host, CancellationToken cancellationToken);
}
