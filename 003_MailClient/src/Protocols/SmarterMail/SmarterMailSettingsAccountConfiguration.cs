/*
 * Holds the SmarterMail settings server address and builds the SmarterMailSettingsAccount that
 * reads it.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.SmarterMail;

/// <summary>The configuration of a SmarterMail settings sub-account (rules, signatures, automatic replies kept on the server).</summary>
public class SmarterMailSettingsAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	[JsonConstructor]
	public SmarterMailSettingsAccountConfiguration()
	{
	}

	/// <summary>
	/// Leaves Server empty; it has to be assigned afterwards through the property.
	/// </summary>
	public SmarterMailSettingsAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the server.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	/// <summary>
	/// Reports AccountType.None. This and ProtocolName are fixed per class, so JsonIgnore keeps
	/// them out of the stored configuration.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.None;

	[JsonIgnore]
	public override string ProtocolName => "SmarterMail";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new SmarterMailSettingsAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
