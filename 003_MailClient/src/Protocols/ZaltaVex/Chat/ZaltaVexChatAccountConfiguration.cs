/*
 * Holds the ZaltaVex chat server address and builds the ZaltaVexChatAccount that reads it.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.ZaltaVex.Chat;

/// <summary>The configuration of a ZaltaVex chat account.</summary>
public class ZaltaVexChatAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	[JsonConstructor]
	public ZaltaVexChatAccountConfiguration()
	{
	}

	/// <summary>
	/// Takes the server directly and fixes the priority at 0.
	/// </summary>
	public ZaltaVexChatAccountConfiguration(string accountName, string server, CredentialsConfiguration credentials, bool enabled)
		: base(accountName, credentials, enabled, 0)
	{
		// Assigned through the property after the base constructor has run, so it passes through
		// SetField like any later change.
		Server = server;
	}

	/// <summary>The address of the server.</summary>
	public string Server
	{
		get => _server;
		// A null value is stored as given, and ToUri then treats it as no address.
		set => SetField(ref _server, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Chat;

	[JsonIgnore]
	public override string ProtocolName => "ZaltaVex Chat";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new ZaltaVexChatAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
