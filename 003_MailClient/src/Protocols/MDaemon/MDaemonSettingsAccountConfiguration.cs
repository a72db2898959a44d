/*
 * Holds the server address of an MDaemon settings sub-account, with its setter going through
 * SetField, and builds the matching MDaemonSettingsAccount; AccountType and ProtocolName are fixed
 * values kept out of the JSON.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.MDaemon;

/// <summary>The configuration of an MDaemon settings sub-account (rules, signatures, automatic replies kept on the server).</summary>
public class MDaemonSettingsAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	/// <summary>
	/// The parameterless constructor is the one System.Text.Json uses when loading, so Server
	/// starts empty until the stored value is set.
	/// </summary>
	[JsonConstructor]
	public MDaemonSettingsAccountConfiguration()
	{
	}

	public MDaemonSettingsAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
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
	public override string ProtocolName => "MDaemon";

	/// <summary>
	/// Each call makes a new account object that holds this same configuration.
	/// </summary>
	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new MDaemonSettingsAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
