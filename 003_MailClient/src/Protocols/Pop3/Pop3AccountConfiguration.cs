/*
 * Stores the server settings of a POP3 sub-account along with its retention options and
 * notification settings, with every setter going through SetField, and creates a Pop3Account from
 * itself. By default messages stay on the server and are removed after 7 days; Pop3Account reads
 * LeaveMessagesOnServer and RemoveFromServerAfterDays while it fetches.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Pop3;

/// <summary>The configuration of a POP3 sub-account: the server and whether messages are left on it.</summary>
public class Pop3AccountConfiguration : ServerAccountConfiguration
{
	private bool leaveMessagesOnServer = true;
	private int removeFromServerAfterDays = 7;
	private bool removeFromServerWhenDeleted = true;
	private NotificationSettingCollection? notificationSettings;

	[JsonConstructor]
	public Pop3AccountConfiguration()
	{
		// 110 is the standard POP3 port; the full constructor takes the port from the caller
		// instead.
		Port = 110;
	}

	public Pop3AccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority, string host, int port, TlsType ssl, CredentialsModelTypes accountCredentialsModel, bool leaveMessagesOnServer, int removeFromServerAfterDays, bool removeFromServerWhenDeleted, NotificationSettingCollection notificationSettings)
		: base(accountName, credentials, enabled, priority, host, port, ssl, accountCredentialsModel)
	{
		this.leaveMessagesOnServer = leaveMessagesOnServer;
		this.removeFromServerAfterDays = removeFromServerAfterDays;
		this.removeFromServerWhenDeleted = removeFromServerWhenDeleted;
		this.notificationSettings = notificationSettings;
	}

	/// <summary>Whether fetched messages stay on the server.</summary>
	public bool LeaveMessagesOnServer
	{
		get => leaveMessagesOnServer;
		set => SetField(ref leaveMessagesOnServer, value);
	}

	/// <summary>After how many days fetched messages are removed from the server (0: never), when they are left there.</summary>
	public int RemoveFromServerAfterDays
	{
		// With the default of 7, Pop3Account deletes an already fetched message from the server
		// once its stored ReceivedDate plus 7 days lies before the current time.
		get => removeFromServerAfterDays;
		set => SetField(ref removeFromServerAfterDays, value);
	}

	public bool RemoveFromServerWhenDeleted
	{
		get => removeFromServerWhenDeleted;
		set => SetField(ref removeFromServerWhenDeleted, value);
	}

	/// <summary>
	/// This is nullable because the JSON constructor leaves it null until a stored value is set.
	/// </summary>
	public NotificationSettingCollection? NotificationSettings
	{
		get => notificationSettings;
		set => SetField(ref notificationSettings, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Mail;

	[JsonIgnore]
	public override string ProtocolName => "POP3";

	/// <summary>
	/// Each call returns a new Pop3Account bound to this same configuration.
	/// </summary>
	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new Pop3Account(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
