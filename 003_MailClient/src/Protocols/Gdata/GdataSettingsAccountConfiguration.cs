/*
 * Holds the settings of a Gmail settings sub-account and builds a GdataSettingsAccount from them.
 * The parameterless constructor serves JSON reading. The other constructor forwards the name,
 * credentials, enabled flag and priority to the base.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Gdata;

/// <summary>The configuration of a Google settings sub-account (signatures, automatic replies, forwarding).</summary>
public class GdataSettingsAccountConfiguration : GdataAccountConfiguration
{
	/// <summary>
	/// Default address, kept until Server is assigned, for example when JSON reading restores a
	/// stored value.
	/// </summary>
	private string _server = "https://gmail.googleapis.com/gmail/v1/";

	[JsonConstructor]
	public GdataSettingsAccountConfiguration()
	{
	}

	public GdataSettingsAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the Gmail settings service.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	/// <summary>
	/// Derived from the class, so it is left out of JSON; this sub-account reports no account type.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.None;

	[JsonIgnore]
	public override string ProtocolName => "Google Settings";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		// The new account casts its configuration back to this type to read Server.
		return new GdataSettingsAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
