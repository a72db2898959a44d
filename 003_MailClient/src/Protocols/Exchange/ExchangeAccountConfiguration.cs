using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;

namespace MailClient.Protocols.Exchange;

/// <summary>The configuration of an Exchange (EWS) sub-account: the address of the server's web services.</summary>
public class ExchangeAccountConfiguration : BindableAccountConfiguration
{
	private string server = string.Empty;
	private bool autoSendReadReceipt;

	[JsonConstructor]
	public ExchangeAccountConfiguration()
	{
	}

	public ExchangeAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, string server)
		: base(accountName, credentials, enabled, 0)
	{
		this.server = server ?? string.Empty;
	}

	/// <summary>The address of the server's web services (…/EWS/Exchange.asmx).</summary>
	public string Server
	{
		get => server;
		set => SetField(ref server, value ?? string.Empty);
	}

	/// <summary>Whether the server sends the read receipts of the account's mails itself.</summary>
	public bool AutoSendReadReceipt
	{
		get => autoSendReadReceipt;
		set => SetField(ref autoSendReadReceipt, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Mail | AccountType.Calendar | AccountType.Contacts | AccountType.Task | AccountType.Exchange;

	[JsonIgnore]
	public override string ProtocolName => "Exchange";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new ExchangeAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
