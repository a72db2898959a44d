/*
 * Holds the settings of an ActiveSync sub-account, including the server address, which changes
 * through SetField like the base fields. CreateAccount turns these settings into an
 * AirSyncAccount.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.AirSync;

/// <summary>The configuration of an Exchange ActiveSync sub-account.</summary>
public class AirSyncAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	/// <summary>
	/// Used for JSON deserialization; Server stays empty until it is set.
	/// </summary>
	[JsonConstructor]
	public AirSyncAccountConfiguration()
	{
	}

	public AirSyncAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, string server, int priority)
		: base(accountName, credentials, enabled, priority)
	{
		// Assigned through the property, so it goes through SetField.
		Server = server;
	}

	/// <summary>The address of the server.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	/// <summary>
	/// Computed rather than stored: an ActiveSync account always offers mail, calendar, contacts
	/// and tasks.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.Mail | AccountType.Calendar | AccountType.Contacts | AccountType.Task;

	[JsonIgnore]
	public override string ProtocolName => "ActiveSync";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new AirSyncAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
