using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Smtp;

/// <summary>The configuration of an SMTP sub-account: the server that sends the mail of its mail account.</summary>
public class SmtpAccountConfiguration : ServerAccountConfiguration
{
	private int? maximumAttachments;

	[JsonConstructor]
	public SmtpAccountConfiguration()
	{
		Port = 25;
	}

	public SmtpAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority, string host, int port, TlsType ssl, CredentialsModelTypes accountCredentialsModel)
		: base(accountName, credentials, enabled, priority, host, port, ssl, accountCredentialsModel)
	{
	}

	/// <summary>The most attachments a message may have on this server, when it limits it.</summary>
	public int? MaximumAttachments
	{
		get => maximumAttachments;
		set => SetField(ref maximumAttachments, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.Mail;

	[JsonIgnore]
	public override string ProtocolName => "SMTP";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new SmtpAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
