/*
 * Holds the server address of an ElroRix settings sub-account on top of the bindable account
 * settings and builds the matching account; it declares no account type and the protocol name
 * "ElroRix", and neither of these is serialized.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.ElroRix;

/// <summary>The configuration of an ElroRix settings sub-account.</summary>
public class ElroRixSettingsAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	/// <summary>
	/// Parameterless constructor for JSON deserialization, which then fills the properties.
	/// </summary>
	[JsonConstructor]
	public ElroRixSettingsAccountConfiguration()
	{
	}

	public ElroRixSettingsAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the server.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.None;

	[JsonIgnore]
	public override string ProtocolName => "ElroRix";

	/// <summary>
	/// Each call makes a new account bound to this configuration.
	/// </summary>
	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new ElroRixSettingsAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
