using MailClient.Storage.Application.Mail;

namespace MailClient.Accounts.Mail;

/// <summary>A sub-account of a mail account that fetches its mail.</summary>
public interface IMailReceivingAccount : IAccount
{
	/// <summary>New messages arrived in the inbox (raised after they are stored).</summary>
	event EventHandler<ItemWithAccountEventArgs<MailItem>>? MessagesReceived;
}
