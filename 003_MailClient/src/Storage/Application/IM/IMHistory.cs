using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.IM;

namespace MailClient.Storage.Application.IM;

/// <summary>
/// The stored chat history of one account: its messages, kept in the account's history folder.
/// </summary>
public class IMHistory
{
	static readonly Dictionary<IIMAccount, Folder> folders = new Dictionary<IIMAccount, Folder>();

	public IMHistory(IIMAccount account)
	{
		Account = account;
		lock (folders)
		{
			if (!folders.TryGetValue(account, out var folder))
				folders[account] = folder = new Folder(account as IAccountWithFolder, FolderType.Chat, "IM History");
			Folder = folder;
		}
	}

	public IIMAccount Account { get; }

	/// <summary>The folder that holds the account's chat history.</summary>
	public Folder Folder { get; }

	IEnumerable<IMMessage> Messages(IMType? type, ulong contactOid) =>
		Folder.IMItems.Where(m => m.ContactId == contactOid && (type == null || Equals(m.IMType, type)));

	/// <summary>Stores a message and returns the stored item.</summary>
	public IMMessage AddIMMessage(IIMMessage message)
	{
		var item = message as IMMessage ?? new IMMessage(message);
		Folder.IMItems.Add(item);
		return item;
	}

	/// <summary>The messages with a contact, oldest first.</summary>
	public IEnumerable<IMMessage> FindIMMessages(IMType? type, ulong contactOid, CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		return Messages(type, contactOid).OrderBy(m => m.Time).ToList();
	}

	/// <summary>The latest messages with a contact from the given date on, at most maxMessages, oldest first.</summary>
	public IEnumerable<IMMessage> FindIMMessages(IMType? type, ulong contactOid, DateTime initialDate, int maxMessages, out bool isComplete)
	{
		var messages = Messages(type, contactOid).Where(m => m.Time >= initialDate).OrderByDescending(m => m.Time).ToList();
		isComplete = maxMessages <= 0 || messages.Count <= maxMessages;
		return (isComplete ? messages : messages.Take(maxMessages)).Reverse().ToList();
	}

	public ulong GetIMMessagesCount(IMType? type, ulong contactOid) => (ulong)Messages(type, contactOid).LongCount();

	/// <summary>The replies in a thread, oldest first.</summary>
	public IEnumerable<IMMessage> GetThreadReplies(IMType? type, ulong contactOid, string thread, bool includeSearchResults) =>
		Messages(type, contactOid).Where(m => m.Thread == thread && m.UniqueId != thread).OrderBy(m => m.Time).ToList();

	public ulong GetThreadRepliesCount(IMType? type, ulong contactOid, string thread, bool includeSearchResults) =>
		(ulong)GetThreadReplies(type, contactOid, thread, includeSearchResults).LongCount();

	/// <summary>Deletes the whole history of the account.</summary>
	public void DeleteHistory() => Folder.IMItems.Clear();

	/// <summary>Deletes the messages of one chat id.</summary>
	public void DeleteHistory(IMType? type, string uin) =>
		Folder.IMItems.RemoveRange(Folder.IMItems.Where(m => (type == null || Equals(m.IMType, type)) && m.UserUIN == uin).ToList());
}
