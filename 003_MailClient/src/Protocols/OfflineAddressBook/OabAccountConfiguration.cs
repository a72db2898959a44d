/*
 * Holds the address of an offline address book sub-account, with its setter going through
 * SetField, and builds the matching OabAccount, which works with contact folders; AccountType and
 * ProtocolName are fixed values kept out of the JSON.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.OfflineAddressBook;

/// <summary>The configuration of an offline address book sub-account (the address list of an Exchange server).</summary>
public class OabAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	/// <summary>
	/// The parameterless constructor is the one System.Text.Json uses when loading, so Server
	/// starts empty until the stored value is set.
	/// </summary>
	[JsonConstructor]
	public OabAccountConfiguration()
	{
	}

	public OabAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the offline address book.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Contacts;

	[JsonIgnore]
	public override string ProtocolName => "OAB";

	/// <summary>
	/// Each call makes a new account object that holds this same configuration.
	/// </summary>
	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new OabAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
