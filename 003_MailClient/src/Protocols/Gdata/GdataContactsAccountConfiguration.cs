/*
 * Holds the settings of a Google contacts sub-account and builds the live account from them. The
 * parameterless constructor serves JSON reading. The other constructor forwards the name,
 * credentials, enabled flag and priority to the base.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Gdata;

/// <summary>The configuration of a Google contacts sub-account.</summary>
public class GdataContactsAccountConfiguration : GdataAccountConfiguration
{
	/// <summary>
	/// Default address, kept until Server is assigned, for example when JSON reading restores a
	/// stored value.
	/// </summary>
	private string _server = "https://people.googleapis.com/v1/";

	[JsonConstructor]
	public GdataContactsAccountConfiguration()
	{
	}

	public GdataContactsAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the Google contacts service.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	/// <summary>
	/// Derived from the class, so it is left out of JSON.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.Contacts;

	[JsonIgnore]
	public override string ProtocolName => "Google Contacts";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		// Builds the general GdataAccount type, passing this configuration as its configuration.
		return new GdataAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
