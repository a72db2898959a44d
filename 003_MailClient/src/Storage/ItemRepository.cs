using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.UI;

namespace MailClient.Storage;

/// <summary>
/// The items of one kind (mails, events, tasks, contacts, conversations, chat messages) that an
/// account keeps in its folders, taken together.
/// </summary>
public class ItemRepository<T> where T : StoredItem
{
	private readonly IAccountWithFolder account;
	private readonly FolderType folderType;

	public ItemRepository(IAccountWithFolder account, FolderType folderType)
	{
		this.account = account;
		this.folderType = folderType;
	}

	/// <summary>The account's physical folders that hold items of this kind.</summary>
	public IEnumerable<Folder> Folders => account.FolderCache.Folders.Where(f => f.IsPhysical && (f.Type & folderType) != 0);

	/// <summary>The number of items of this kind in all the account's folders.</summary>
	public int GetCount() => Folders.Sum(f => f.GetViewItems<T>().Count());

	/// <summary>
	/// Counters of the repository (items, folders and the largest folder), as text, for the telemetry report.
	/// </summary>
	public IDictionary<string, string> GetStatistics(CancellationToken cancellationToken)
	{
		int folders = 0, items = 0, largest = 0;
		foreach (var folder in Folders)
		{
			cancellationToken.ThrowIfCancellationRequested();
			int count = folder.GetViewItems<T>().Count();
			folders++;
			items += count;
			largest = Math.Max(largest, count);
		}
		return new Dictionary<string, string>
		{
			["Folders"] = folders.ToString(System.Globalization.CultureInfo.InvariantCulture),
			["Items"] = items.ToString(System.Globalization.CultureInfo.InvariantCulture),
			["LargestFolder"] = largest.ToString(System.Globalization.CultureInfo.InvariantCulture),
		};
	}

	/// <summary>The item with the given key in any of the account's folders, or null.</summary>
	public T? FindByOid(ulong oid) => Folders.Select(f => f.GetItems<T>().FindItemByOid(oid)).FirstOrDefault(i => i != null);

	/// <summary>
	/// The conversation of the stored mails with the given conversation id, or null when no mail of the
	/// account carries it (or the repository holds no mails).
	/// </summary>
	public IConversationRepositoryItem? FindConversation(string conversationId)
	{
		List<MailClient.Storage.Application.Mail.MailItem> mails = Folders
			.SelectMany(f => f.GetItems<T>())
			.OfType<MailClient.Storage.Application.Mail.MailItem>()
			.Where(m => m.ConversationId == conversationId)
			.ToList();
		return mails.Count > 0 ? new MailConversation(conversationId, mails) : null;
	}

	/// <summary>
	/// Sorts the given mails into their classification tabs with the program's classifier, from
	/// their envelope and headers. Items that are not mails, or have no envelope, are left as they are.
	/// </summary>
	public void Classify(IEnumerable<MailClient.Storage.Mail.Data.IMailRepositoryItem> items)
	{
		MailClient.Mail.Classification.IMailClassifier classifier = Program.MailClassifier;
		foreach (MailClient.Storage.Application.Mail.MailItem item in items.OfType<MailClient.Storage.Application.Mail.MailItem>())
		{
			if (item.Envelope == null)
			{
				continue;
			}
			item.Classification = classifier.Classify(item.Envelope, new MailClient.Mail.MailHeaderDictionary(item.Headers));
		}
	}
}
