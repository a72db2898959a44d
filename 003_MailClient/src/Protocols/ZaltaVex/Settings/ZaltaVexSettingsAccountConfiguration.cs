using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;

namespace MailClient.Protocols.ZaltaVex.Settings;

/// <summary>
/// The configuration of a ZaltaVex server's settings sub-account: the server, and the program's
/// activation key that the server hands out to its users. It always signs in with its own
/// credentials.
/// </summary>
public class ZaltaVexSettingsAccountConfiguration : AccountConfiguration, IBindableAccountConfiguration
{
	private string? bindingConfigurationUID;
	private string server = string.Empty;
	private string licenseKey = string.Empty;

	[JsonConstructor]
	public ZaltaVexSettingsAccountConfiguration()
	{
	}

	public ZaltaVexSettingsAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	public string? BindingConfigurationUID
	{
		get => bindingConfigurationUID;
		set => SetField(ref bindingConfigurationUID, value);
	}

	/// <summary>The address of the server.</summary>
	public string Server
	{
		get => server;
		set => SetField(ref server, value ?? string.Empty);
	}

	/// <summary>The activation key the server gave; empty until it gave one.</summary>
	public string LicenseKey
	{
		get => licenseKey;
		set => SetField(ref licenseKey, value ?? string.Empty);
	}

	CredentialsModelTypes IBindableAccountConfiguration.AccountCredentialsModel
	{
		get => CredentialsModelTypes.Custom;
		set
		{
		}
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.None;

	[JsonIgnore]
	public override string ProtocolName => "ZaltaVex Settings";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new ZaltaVexSettingsAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
