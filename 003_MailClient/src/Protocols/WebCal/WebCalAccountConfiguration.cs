/*
 * Configures an account of subscribed calendar feeds and builds its WebCalAccount. The feeds
 * themselves are kept as that account's folders.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.WebCal;

/// <summary>The configuration of an account of subscribed internet calendars (webcal feeds); each feed is a folder.</summary>
public class WebCalAccountConfiguration : BindableAccountConfiguration
{
	[JsonConstructor]
	public WebCalAccountConfiguration()
	{
	}

	/// <summary>
	/// No credentials and priority 0, which matches feeds being fetched without signing in.
	/// </summary>
	public WebCalAccountConfiguration(string accountName, bool enabled)
		: base(accountName, CredentialsConfiguration.None, enabled, 0)
	{
	}

	/// <summary>
	/// This and ProtocolName are fixed per class, so JSON leaves them out.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.Calendar;

	[JsonIgnore]
	public override string ProtocolName => "WebCal";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new WebCalAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
