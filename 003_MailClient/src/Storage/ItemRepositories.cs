using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Application.Mail;
using TaskItem = MailClient.Storage.Application.Task.TaskItem;

namespace MailClient.Storage;

/// <summary>The stores of an account's items: its folders in the data store.</summary>
public class ItemRepositories
{
	private readonly IAccountWithFolder account;

	public ItemRepositories(IAccountWithFolder account)
	{
		this.account = account;
	}

	/// <summary>The account's folders.</summary>
	public FolderRepository FolderRepository => new FolderRepository(account);

	/// <summary>The account's mails, or null when it keeps none.</summary>
	public ItemRepository<MailItem>? MailRepository => Holds(FolderType.Mail) ? new ItemRepository<MailItem>(account, FolderType.Mail) : null;

	/// <summary>The account's events, or null when it keeps none.</summary>
	public ItemRepository<EventItem>? EventRepository => Holds(FolderType.Calendar) ? new ItemRepository<EventItem>(account, FolderType.Calendar) : null;

	/// <summary>The account's tasks, or null when it keeps none.</summary>
	public ItemRepository<TaskItem>? TaskRepository => Holds(FolderType.Task) ? new ItemRepository<TaskItem>(account, FolderType.Task) : null;

	/// <summary>The account's contacts, or null when it keeps none.</summary>
	public ItemRepository<ContactItem>? ContactRepository => Holds(FolderType.Contact) ? new ItemRepository<ContactItem>(account, FolderType.Contact) : null;

	/// <summary>The account's mail conversations, or null when it keeps no mail.</summary>
	public ItemRepository<ConversationItem>? ConversationRepository => Holds(FolderType.Mail) ? new ItemRepository<ConversationItem>(account, FolderType.Mail) : null;

	/// <summary>The account's chat messages, or null when it keeps none.</summary>
	public ItemRepository<IMMessage>? IMMessageRepository => Holds(FolderType.Chat) ? new ItemRepository<IMMessage>(account, FolderType.Chat) : null;

	/// <summary>The attachments of the account's chat messages.</summary>
	public AttachmentRepository AttachmentRepository => new AttachmentRepository(account);

	/// <summary>Whether the account keeps items of the kinds of the given folder type.</summary>
	private bool Holds(FolderType type) => (account.FolderCache.AccountFolder.Type & type) != 0;

	/// <summary>
	/// Forgets the items with times (mails, events, tasks) that the account's folders keep in memory,
	/// so that they are read again in the local time now in force (after a change of time or zone).
	/// </summary>
	public void InvalidateLocalTimeCache()
	{
		foreach (Folder folder in account.FolderCache.Folders)
		{
			folder.MailItems.Unload();
			folder.EventItems.Unload();
			folder.TaskItems.Unload();
		}
	}

	/// <summary>
	/// What sorts the account's mails into classification tabs, or null when the account keeps no
	/// mail or the program does not classify.
	/// </summary>
	public MailClient.Mail.Classification.IMailClassifier? MailClassificationsRepository =>
		Holds(FolderType.Mail) && Program.MailClassificationFeature.Enabled ? Program.MailClassifier : null;
}
