using MailClient.Mail;

namespace MailClient.Accounts.Mail;

/// <summary>A sub-account of a mail account that sends its mail.</summary>
public interface IMailSendingAccount : IAccount
{
	/// <summary>Further addresses the account may send from.</summary>
	IEnumerable<MailAddress> Aliases { get; }

	/// <summary>The most attachments a message may have, when the server limits it.</summary>
	int? MaximumAttachments { get; }
}
