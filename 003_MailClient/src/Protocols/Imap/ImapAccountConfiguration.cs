using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Imap;

/// <summary>The configuration of an IMAP sub-account: the server and how much of its mail is kept offline.</summary>
public class ImapAccountConfiguration : ServerAccountConfiguration
{
	private ImapServerType serverType;
	private OfflineSynchronizationMode defaultOfflineSynchronizationMode = OfflineSynchronizationMode.Full;
	private NotificationSettingCollection? notificationSettings;

	[JsonConstructor]
	public ImapAccountConfiguration()
	{
		Port = 143;
	}

	public ImapAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority, string host, int port, TlsType ssl, CredentialsModelTypes accountCredentialsModel, NotificationSettingCollection notificationSettings)
		: base(accountName, credentials, enabled, priority, host, port, ssl, accountCredentialsModel)
	{
		this.notificationSettings = notificationSettings;
		serverType = host != null && (host.EndsWith("gmail.com", StringComparison.OrdinalIgnoreCase) || host.EndsWith("googlemail.com", StringComparison.OrdinalIgnoreCase)) ? ImapServerType.Gmail : default;
	}

	/// <summary>The kind of server, for its peculiarities (Gmail labels...).</summary>
	public ImapServerType ServerType
	{
		get => serverType;
		set => SetField(ref serverType, value);
	}

	/// <summary>How much of the messages of new folders is downloaded for offline use.</summary>
	public OfflineSynchronizationMode DefaultOfflineSynchronizationMode
	{
		get => defaultOfflineSynchronizationMode;
		set => SetField(ref defaultOfflineSynchronizationMode, value);
	}

	/// <summary>Which folders announce new mail.</summary>
	public NotificationSettingCollection? NotificationSettings
	{
		get => notificationSettings;
		set => SetField(ref notificationSettings, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Mail | AccountType.IMAP;

	[JsonIgnore]
	public override string ProtocolName => "IMAP";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new ImapAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
