using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;

namespace MailClient.Protocols.RocketChat;

/// <summary>The configuration of a Rocket.Chat account: the server's address and the user's credentials.</summary>
public class RocketChatAccountConfiguration : BindableAccountConfiguration
{
	private string baseUrl = string.Empty;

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

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Chat;

	[JsonIgnore]
	public override string ProtocolName => "Rocket.Chat";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new RocketChatAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
