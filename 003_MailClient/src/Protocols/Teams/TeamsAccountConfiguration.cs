/*
 * Holds the Microsoft Graph address for a Teams account and builds the TeamsAccount that reads it.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Teams;

/// <summary>The configuration of a Microsoft Teams account.</summary>
public class TeamsAccountConfiguration : BindableAccountConfiguration
{
	/// <summary>
	/// Starts at the Microsoft Graph root address, so a new account already has a ServiceUri and
	/// IsSet is true.
	/// </summary>
	private string _server = "https://graph.microsoft.com/v1.0/";

	[JsonConstructor]
	public TeamsAccountConfiguration()
	{
	}

	public TeamsAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the Microsoft Graph service.</summary>
	public string Server
	{
		get => _server;
		// A null value is stored as given, and ToUri then treats it as no address.
		set => SetField(ref _server, value);
	}

	/// <summary>
	/// This and ProtocolName are computed per class, so JSON leaves them out.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.Chat;

	[JsonIgnore]
	public override string ProtocolName => "Teams";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new TeamsAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
