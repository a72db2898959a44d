/*
 * Holds the RalroVan server address and builds the RalroVanAccount that reads it back as its
 * ServiceUri.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.RalroVan;

/// <summary>The configuration of a RalroVan teleconference sub-account.</summary>
public class RalroVanAccountConfiguration : BindableAccountConfiguration
{
	/// <summary>
	/// Empty by default, so a new sub-account has no address. ToUri returns null, IsSet is false,
	/// and both the online check and SendLogs throw until an address is set.
	/// </summary>
	private string _server = string.Empty;

	[JsonConstructor]
	public RalroVanAccountConfiguration()
	{
	}

	public RalroVanAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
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
	/// Fixed for the class, so JsonIgnore keeps it and ProtocolName out of the stored
	/// configuration.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.None;

	[JsonIgnore]
	public override string ProtocolName => "RalroVan";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new RalroVanAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
