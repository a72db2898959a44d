using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;
using MailClient.IM;

namespace MailClient.Protocols.Jabber;

/// <summary>
/// The configuration of an XMPP (Jabber) account: the server to connect to (host, port, TLS from
/// the start or not), the domain of the user's address, the presence to go online with, and the
/// passphrase of end-to-end encryption.
/// </summary>
public class JabberAccountConfiguration : BindableAccountConfiguration, IAccountConfigurationWithPassphrase
{
	private string host = string.Empty;
	private int port = 5222;
	private string serverDomain = string.Empty;
	private bool useSSL;
	private OnlineStatus initialStatus = OnlineStatus.Online;
	private PassphraseConfiguration passphrase = new PassphraseConfiguration();

	[JsonConstructor]
	public JabberAccountConfiguration()
	{
	}

	public JabberAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, string host, int port, string serverDomain, bool useSSL, OnlineStatus initialStatus, CredentialsModelTypes accountCredentialsModel, PassphraseConfiguration passphrase)
		: base(accountName, credentials, enabled, 0, accountCredentialsModel)
	{
		this.host = host ?? string.Empty;
		this.port = port;
		this.serverDomain = serverDomain ?? string.Empty;
		this.useSSL = useSSL;
		this.initialStatus = initialStatus;
		this.passphrase = passphrase ?? new PassphraseConfiguration();
	}

	/// <summary>The server to connect to.</summary>
	public string Host
	{
		get => host;
		set => SetField(ref host, value ?? string.Empty);
	}

	public int Port
	{
		get => port;
		set => SetField(ref port, value);
	}

	/// <summary>The domain of the user's address (when it differs from the host).</summary>
	public string ServerDomain
	{
		get => serverDomain;
		set => SetField(ref serverDomain, value ?? string.Empty);
	}

	/// <summary>TLS from the start (legacy port 5223) instead of STARTTLS.</summary>
	public bool UseSSL
	{
		get => useSSL;
		set => SetField(ref useSSL, value);
	}

	/// <summary>The presence the account goes online with.</summary>
	public OnlineStatus InitialStatus
	{
		get => initialStatus;
		set => SetField(ref initialStatus, value);
	}

	public PassphraseConfiguration Passphrase
	{
		get => passphrase;
		set => SetField(ref passphrase, value ?? new PassphraseConfiguration());
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Chat;

	[JsonIgnore]
	public override string ProtocolName => "XMPP";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new JabberAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
