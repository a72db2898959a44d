/*
 * Sends the mail waiting in a bound mail account's outbox through an SMTP server using MailKit.
 * SendPending picks the messages that are due, then connects and authenticates once with the
 * configured host, port and TLS setting. It sends each message and then moves it to the Sent
 * folder or removes it.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailKit.Net.Smtp;

namespace MailClient.Protocols.Smtp;

/// <summary>
/// An SMTP sub-account (over MailKit): it sends the messages waiting in the outbox of its mail
/// account and moves them to the sent folder (or removes them when sent copies are not kept).
/// </summary>
public class SmtpAccount : BindableAccount, IMailSendingAccount
{
	public SmtpAccount(SmtpAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController)
	{
	}

	public SmtpAccountConfiguration SMTPConfiguration => (SmtpAccountConfiguration)Configuration;

	public IEnumerable<MailAddress> Aliases => Enumerable.Empty<MailAddress>();

	public int? MaximumAttachments => SMTPConfiguration.MaximumAttachments;

	protected override void SendPending(WorkerStatus status, bool automatic)
	{
		// Only an SMTP account bound to a MailAccount has an outbox to send from; otherwise it
		// returns without doing anything.
		if (BindingAccount is not MailAccount mailAccount)
			return;
		var outbox = mailAccount.GetSpecialFolder(SpecialFolderType.Outbox, true);
		if (outbox == null)
			return;
		// Messages with a later SendAfter wait for a later run. ToList takes a snapshot because
		// the loop moves or removes items from this same collection.
		var waiting = outbox.MailItems.Where(m => m.SendAfter <= DateTime.Now).ToList();
		if (waiting.Count == 0)
			return;
		using var client = new SmtpClient(MailKitSupport.CreateLogger(InteractionController, Configuration));
		MailKitSupport.ConnectAndAuthenticate(client, InteractionController, SMTPConfiguration.Host, SMTPConfiguration.Port, SMTPConfiguration.SSL, GetSignInCredentials(), CancellationToken.None);
		// If SaveToSent is on but no Sent folder exists, sentFolder is null and each sent message
		// is removed.
		var sentFolder = mailAccount.MailConfiguration.SaveToSent ? mailAccount.GetSpecialFolder(SpecialFolderType.Sent) : null;
		int done = 0;
		foreach (var item in waiting)
		{
			status.Text = string.Format("{0}: {1}/{2}", Configuration.AccountName, ++done, waiting.Count);
			// If a send throws, the messages already handled have left the outbox, while the
			// failing one and any later ones stay there.
			client.Send(MailKitSupport.ToMimeMessage(item));
			if (sentFolder != null)
				outbox.MailItems.Move(item, sentFolder);
			else
				outbox.MailItems.Remove(item);
		}
		client.Disconnect(true);
	}
}
