/*
 * Holds the settings of a Google Calendar sub-account and builds the live account from them. The
 * parameterless constructor serves JSON reading. The other constructor passes the name,
 * credentials, enabled flag and priority to the base.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Gdata;

/// <summary>The configuration of a Google calendar sub-account.</summary>
public class GdataCalendarAccountConfiguration : GdataAccountConfiguration
{
	/// <summary>
	/// Default address, kept until Server is assigned, for example when JSON reading restores a
	/// stored value.
	/// </summary>
	private string _server = "https://www.googleapis.com/calendar/v3/";

	[JsonConstructor]
	public GdataCalendarAccountConfiguration()
	{
	}

	public GdataCalendarAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the Google calendar service.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	/// <summary>
	/// Derived from the class, so it is left out of JSON; this sub-account reports both calendar
	/// and task types.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.Calendar | AccountType.Task;

	[JsonIgnore]
	public override string ProtocolName => "Google Calendar";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		// Hands this configuration to the new account, together with both data stores, the binding
		// account and the interaction controller.
		return new GdataCalendarAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
