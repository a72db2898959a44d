using MailClient.Accounts;

namespace MailClient.Protocols.Gdata;

/// <summary>Base of the configurations of the Google sub-accounts (they sign in with the Google account's credentials).</summary>
public abstract class GdataAccountConfiguration : BindableAccountConfiguration
{
	protected GdataAccountConfiguration()
	{
	}

	protected GdataAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}
}
