using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Loads the history of a chat from the messages stored in the chat folder of its account, page
/// by page, newest first: the messages of the channel (or of its thread), narrowed to the thread
/// replies, mentions of the user or starred messages when the chat properties ask for them, and
/// to the messages holding the search text when one is given.
/// </summary>
public class FolderMessageHistoryProvider : IMessageHistoryProvider
{
	private readonly ChatProperties properties;
	private readonly string? searchText;
	private readonly int pageSize;
	private bool started;

	public FolderMessageHistoryProvider(ChatProperties properties, string? searchText = null, int pageSize = 50)
	{
		this.properties = properties ?? throw new ArgumentNullException(nameof(properties));
		this.searchText = string.IsNullOrWhiteSpace(searchText) ? null : searchText;
		this.pageSize = pageSize;
		Reset();
	}

	public bool HasOlderMessages { get; private set; }

	public DateTime OldestMessageDate { get; private set; }

	public bool HasLaterMessages { get; private set; }

	public DateTime LatestMessageDate { get; private set; }

	public void Reset()
	{
		started = false;
		HasOlderMessages = true;
		HasLaterMessages = false;
		// Until a page is loaded, the history is taken to reach up to now.
		OldestMessageDate = LatestMessageDate = DateTime.Now;
	}

	public Task<ChatPage> GetOlderMessages(CancellationToken cancellationToken)
	{
		return Task.Run(() =>
		{
			if (started && !HasOlderMessages)
				return ChatPage.Empty;
			var before = started ? OldestMessageDate : DateTime.MaxValue;
			var older = Matching(cancellationToken).Where(m => m.Time < before).OrderByDescending(m => m.Time).Take(pageSize + 1).ToList();
			bool more = older.Count > pageSize;
			var page = older.Take(pageSize).OrderBy(m => m.Time).ToList();
			if (page.Count > 0)
			{
				OldestMessageDate = page[0].Time;
				if (!started)
					LatestMessageDate = page[page.Count - 1].Time;
			}
			started = true;
			HasOlderMessages = more;
			return new ChatPage(page, more);
		}, cancellationToken);
	}

	public Task<ChatPage> GetLaterMessages(CancellationToken cancellationToken)
	{
		return Task.Run(() =>
		{
			var after = LatestMessageDate;
			var later = Matching(cancellationToken).Where(m => m.Time > after).OrderBy(m => m.Time).Take(pageSize + 1).ToList();
			bool more = later.Count > pageSize;
			var page = later.Take(pageSize).ToList();
			if (page.Count > 0)
			{
				LatestMessageDate = page[page.Count - 1].Time;
				if (!started)
					OldestMessageDate = page[0].Time;
			}
			started = true;
			HasLaterMessages = more;
			return new ChatPage(page, more);
		}, cancellationToken);
	}

	/// <summary>The stored history allows what the account of the chat allows.</summary>
	public ChatMessageActionType GetSupportedMessageActions(IIMMessage message)
	{
		return properties.IMAccount?.GetSupportedMessageActions(message) ?? ChatMessageActionType.None;
	}

	public ChatChannelActionType GetSupportedChannelActions(ChannelInfo channel, IContact? selectedMember = null)
	{
		return properties.IMAccount?.GetSupportedChannelActions(channel, selectedMember as ContactItem) ?? ChatChannelActionType.None;
	}

	/// <summary>The provider reads the folder on demand and holds nothing to release.</summary>
	public void Dispose()
	{
	}

	/// <summary>The stored messages that belong to the chat shown.</summary>
	private IEnumerable<IIMMessage> Matching(CancellationToken cancellationToken)
	{
		var folder = properties.ChatFolder;
		if (folder == null)
			yield break;
		ulong? channelId = (properties.Contact as ContactItem)?.Oid;
		string? thread = properties.Thread;
		string? userUin = properties.IMAccount?.UserUin;

		foreach (IMMessage message in folder.IMItems)
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (channelId != null && message.ContactId != channelId)
				continue;
			if (!string.IsNullOrEmpty(thread))
			{
				// A thread holds its first message and the replies to it.
				if (message.Thread != thread && message.UniqueId != thread)
					continue;
			}
			else if (properties.ShowThreadReplies)
			{
				if (string.IsNullOrEmpty(message.Thread))
					continue;
			}
			if (properties.ShowStarred && !message.Flags.HasFlag(IMFlags.Starred) && !message.Flags.HasFlag(IMFlags.ChatStarred))
				continue;
			if (properties.ShowMyMentions && (string.IsNullOrEmpty(userUin) || message.Message.IndexOf(userUin, StringComparison.OrdinalIgnoreCase) < 0))
				continue;
			if (searchText != null && message.Message.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) < 0 && message.Subject.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) < 0)
				continue;
			yield return message;
		}
	}
}
