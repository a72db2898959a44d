using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Data;
using MailKit.Net.Pop3;

namespace MailClient.Protocols.Pop3;

/// <summary>
/// A POP3 sub-account (over MailKit): it fetches the messages it has not fetched yet into the
/// inbox of its mail account, and removes them from the server as configured.
/// </summary>
public class Pop3Account : BindableAccount, IMailReceivingAccount
{
	private Pop3Client? client;

	public Pop3Account(Pop3AccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController)
	{
	}

	public Pop3AccountConfiguration POP3Configuration => (Pop3AccountConfiguration)Configuration;

	protected override void Connect()
	{
		var newClient = new Pop3Client(MailKitSupport.CreateLogger(InteractionController, Configuration));
		try
		{
			MailKitSupport.ConnectAndAuthenticate(newClient, InteractionController, POP3Configuration.Host, POP3Configuration.Port, POP3Configuration.SSL, GetSignInCredentials(), CancellationToken.None);
		}
		catch
		{
			newClient.Dispose();
			throw;
		}
		client = newClient;
	}

	protected override void Disconnect()
	{
		var old = client;
		client = null;
		if (old == null)
			return;
		if (old.IsConnected)
			old.Disconnect(true);
		old.Dispose();
	}

	protected override void ReceiveNew(WorkerStatus status, bool automatic)
	{
		var folders = Folders;
		if (client == null || folders == null)
			return;
		// A POP3 session shows the mailbox as it was when it started, so every run opens a new one.
		Disconnect();
		Connect();
		var pop = client!;
		var inbox = folders.GetOrCreateFolder("Inbox", FolderType.Inbox, SpecialFolderType.Inbox);
		// Messages that rules moved to other folders count as known too.
		var stored = folders.Folders.Where(f => f.IsPhysical).SelectMany(f => f.MailItems).Where(m => !string.IsNullOrEmpty(m.UniqueId)).GroupBy(m => m.UniqueId, StringComparer.Ordinal).ToDictionary(g => g.Key, g => g.First(), StringComparer.Ordinal);
		var known = new HashSet<string>(stored.Keys, StringComparer.Ordinal);
		var uids = pop.GetMessageUids();
		var configuration = POP3Configuration;
		var received = new List<MailItem>();
		for (int i = 0; i < uids.Count; i++)
		{
			if (Imap.ImapAccount.AppWillShutDownSoon)
				break;
			if (!known.Contains(uids[i]))
			{
				status.Text = string.Format("{0}: {1}/{2}", Configuration.AccountName, i + 1, uids.Count);
				var message = pop.GetMessage(i);
				received.Add(MailKitSupport.Store(inbox, message, uids[i], false, false));
				if (!configuration.LeaveMessagesOnServer)
					pop.DeleteMessage(i);
			}
			else if (configuration.LeaveMessagesOnServer && configuration.RemoveFromServerAfterDays > 0)
			{
				if (stored.TryGetValue(uids[i], out var item) && item.ReceivedDate.AddDays(configuration.RemoveFromServerAfterDays) < DateTime.Now)
					pop.DeleteMessage(i);
			}
		}
		// Deletions take effect when the session ends.
		pop.Disconnect(true);
		Disconnect();
		Connect();
		if (received.Count > 0)
			MessagesReceived?.Invoke(this, new ItemWithAccountEventArgs<MailItem>(this, received));
	}

	public event EventHandler<ItemWithAccountEventArgs<MailItem>>? MessagesReceived;
}
