/*
 * Holds the Slack service address and builds the SlackAccount that reads it.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Slack;

/// <summary>The configuration of a Slack account.</summary>
public class SlackAccountConfiguration : BindableAccountConfiguration
{
	/// <summary>
	/// Starts with a Slack API address rather than empty text, so a new account already has a
	/// ServiceUri and IsSet is true.
	/// </summary>
	private string _server = "https://slack.com/api/api.test";

	[JsonConstructor]
	public SlackAccountConfiguration()
	{
	}

	public SlackAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
	{
	}

	/// <summary>The address of the Slack service.</summary>
	public string Server
	{
		get => _server;
		// A null value is stored as given, and ToUri then treats it as no address.
		set => SetField(ref _server, value);
	}

	/// <summary>
	/// Slack accounts report the Chat type. This and ProtocolName are computed, so JSON skips them.
	/// </summary>
	[JsonIgnore]
	public override AccountType AccountType => AccountType.Chat;

	[JsonIgnore]
	public override string ProtocolName => "Slack";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new SlackAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
