using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Data;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;

namespace MailClient.Protocols.Imap;

/// <summary>
/// An IMAP sub-account (over MailKit): it mirrors the server's folders into those of its mail
/// account and fetches the messages it does not have yet.
/// </summary>
public class ImapAccount : BindableAccount, IMailReceivingAccount
{
	private ImapClient? client;

	public ImapAccount(ImapAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController)
	{
	}

	/// <summary>Set when the program is about to close, so that long transfers stop early.</summary>
	public static bool AppWillShutDownSoon { get; set; }

	/// <summary>Makes the protocol loggers of the mail accounts.</summary>
	public static LoggerFactory? LoggerFactory { get; set; }

	public ImapAccountConfiguration IMAPConfiguration => (ImapAccountConfiguration)Configuration;

	protected override void Connect()
	{
		var newClient = new ImapClient(MailKitSupport.CreateLogger(InteractionController, Configuration));
		try
		{
			MailKitSupport.ConnectAndAuthenticate(newClient, InteractionController, IMAPConfiguration.Host, IMAPConfiguration.Port, IMAPConfiguration.SSL, GetSignInCredentials(), CancellationToken.None);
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
		var imap = client;
		var folders = Folders;
		if (imap == null || folders == null)
			return;
		if (!imap.IsConnected)
		{
			Disconnect();
			Connect();
			imap = client!;
		}
		var remoteFolders = imap.GetFolders(imap.PersonalNamespaces[0]).Where(f => f.Exists && !f.Attributes.HasFlag(FolderAttributes.NoSelect)).ToList();
		if (!remoteFolders.Contains(imap.Inbox))
			remoteFolders.Insert(0, imap.Inbox);
		foreach (var remote in remoteFolders)
		{
			if (AppWillShutDownSoon)
				return;
			status.Text = Configuration.AccountName + ": " + remote.FullName;
			var local = folders.GetOrCreateFolder(LocalPath(remote), remote == imap.Inbox ? FolderType.Inbox : FolderType.Mail, SpecialTypeOf(imap, remote));
			var received = SynchronizeFolder(remote, local, folders);
			if (remote == imap.Inbox && received.Count > 0)
				MessagesReceived?.Invoke(this, new ItemWithAccountEventArgs<MailItem>(this, received));
		}
	}

	public event EventHandler<ItemWithAccountEventArgs<MailItem>>? MessagesReceived;

	private static string LocalPath(IMailFolder remote)
	{
		return remote.DirectorySeparator == '/' || remote.DirectorySeparator == '\0' ? remote.FullName : remote.FullName.Replace(remote.DirectorySeparator, '/');
	}

	private static SpecialFolderType SpecialTypeOf(ImapClient imap, IMailFolder remote)
	{
		if (remote == imap.Inbox)
			return SpecialFolderType.Inbox;
		var attributes = remote.Attributes;
		if (attributes.HasFlag(FolderAttributes.Sent))
			return SpecialFolderType.Sent;
		if (attributes.HasFlag(FolderAttributes.Drafts))
			return SpecialFolderType.Drafts;
		if (attributes.HasFlag(FolderAttributes.Trash))
			return SpecialFolderType.Trash;
		if (attributes.HasFlag(FolderAttributes.Junk))
			return SpecialFolderType.Junk;
		if (attributes.HasFlag(FolderAttributes.Archive))
			return SpecialFolderType.Archive;
		return SpecialFolderType.None;
	}

	/// <summary>
	/// Fetches the messages of the remote folder that the account does not have yet; returns the new
	/// items. A stored message keeps the remote folder and its UID as unique id, so a message that a
	/// rule moved to another local folder is not fetched again.
	/// </summary>
	private static List<MailItem> SynchronizeFolder(IMailFolder remote, Folder local, FolderCache folders)
	{
		var received = new List<MailItem>();
		remote.Open(FolderAccess.ReadOnly);
		try
		{
			string prefix = remote.FullName + "/";
			var known = new HashSet<string>(folders.Folders.Where(f => f.IsPhysical).SelectMany(f => f.MailItems).Select(m => m.UniqueId).Where(id => id.StartsWith(prefix, StringComparison.Ordinal)), StringComparer.Ordinal);
			var uids = remote.Search(SearchQuery.All).Where(uid => !known.Contains(prefix + uid.Id)).ToList();
			if (uids.Count == 0)
				return received;
			var summaries = remote.Fetch(uids, MessageSummaryItems.UniqueId | MessageSummaryItems.Flags);
			foreach (var summary in summaries)
			{
				if (AppWillShutDownSoon)
					return received;
				var message = remote.GetMessage(summary.UniqueId);
				var flags = summary.Flags ?? MailKit.MessageFlags.None;
				received.Add(MailKitSupport.Store(local, message, prefix + summary.UniqueId.Id, flags.HasFlag(MailKit.MessageFlags.Seen), flags.HasFlag(MailKit.MessageFlags.Flagged)));
			}
		}
		finally
		{
			remote.Close();
		}
		return received;
	}
}
