/*
 * Holds the TurkCell server address and builds the TurkCellAccount that reads it.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.TurkCell;

/// <summary>The configuration of a TurkCell sub-account.</summary>
public class TurkCellAccountConfiguration : BindableAccountConfiguration
{
	/// <summary>
	/// Empty by default, so ToUri returns null and the online check throws until an address is set.
	/// </summary>
	private string _server = string.Empty;

	[JsonConstructor]
	public TurkCellAccountConfiguration()
	{
	}

	/// <summary>
	/// Leaves Server empty; it has to be assigned afterwards through the property.
	/// </summary>
	public TurkCellAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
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
	/// Reports the Mail type. This and ProtocolName are fixed per class, so JsonIgnore keeps them
	/// out of the stored configuration.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.Mail;

	[JsonIgnore]
	public override string ProtocolName => "TurkCell";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new TurkCellAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
