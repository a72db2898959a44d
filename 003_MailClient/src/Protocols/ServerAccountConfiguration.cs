using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.UI.Forms;

namespace MailClient.Protocols;

/// <summary>Base of the configurations of sub-accounts that talk to one server: its host, port and encryption.</summary>
public abstract class ServerAccountConfiguration : BindableAccountConfiguration
{
	private string host = string.Empty;
	private int port;
	private TlsType ssl = TlsType.StartTLS;

	protected ServerAccountConfiguration()
	{
	}

	protected ServerAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority, string host, int port, TlsType ssl, CredentialsModelTypes accountCredentialsModel)
		: base(accountName, credentials, enabled, priority, accountCredentialsModel)
	{
		this.host = host ?? string.Empty;
		this.port = port;
		this.ssl = ssl;
	}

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

	/// <summary>How the connection is encrypted: from the start (SSL2) or after STARTTLS.</summary>
	public TlsType SSL
	{
		get => ssl;
		set => SetField(ref ssl, value);
	}
}
