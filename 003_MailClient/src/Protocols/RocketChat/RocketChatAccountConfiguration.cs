/*
 * Stores a Rocket.Chat account's server address and room passphrase, and builds the matching
 * RocketChatAccount.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;

namespace MailClient.Protocols.RocketChat;

/// <summary>The configuration of a Rocket.Chat account: the server's address and the user's credentials.</summary>
public class RocketChatAccountConfiguration : BindableAccountConfiguration, IAccountConfigurationWithPassphrase
{
	/// <summary>
	/// Both fields start non-null. Their setters replace null with an empty string or a new
	/// PassphraseConfiguration, so readers never see null here.
	/// </summary>
	private string baseUrl = string.Empty;
	private PassphraseConfiguration passphrase = new PassphraseConfiguration();

	/// <summary>
	/// Parameterless constructor for JSON deserialization. The fields keep their defaults until the
	/// stored properties are assigned.
	/// </summary>
	[JsonConstructor]
	public RocketChatAccountConfiguration()
	{
	}

	public RocketChatAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the Rocket.Chat server.</summary>
	public string BaseUrl
	{
		get => baseUrl;
		set => SetField(ref baseUrl, value ?? string.Empty);
	}

	/// <summary>The passphrase of the end-to-end encrypted rooms.</summary>
	public PassphraseConfiguration Passphrase
	{
		get => passphrase;
		set => SetField(ref passphrase, value ?? new PassphraseConfiguration());
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Chat;

	[JsonIgnore]
	public override string ProtocolName => "Rocket.Chat";

	/// <summary>
	/// The account casts its Configuration back to RocketChatAccountConfiguration. The cast holds
	/// because its constructor accepts only this type.
	/// </summary>
	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new RocketChatAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
