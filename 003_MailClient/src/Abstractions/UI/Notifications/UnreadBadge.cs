using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.Abstractions.UI.Notifications;

/// <summary>
/// Keeps the badge of the application's icon at the number of unread messages in the inboxes of
/// all accounts (or of unread conversations); the count is taken again, shortly after, whenever
/// the inboxes change.
/// </summary>
public sealed class UnreadBadge : IDisposable
{
	private static readonly TimeSpan Delay = TimeSpan.FromMilliseconds(500);

	private readonly Action<int> setBadge;
	private readonly Folder inbox;
	private readonly Timer timer;
	private readonly object sync = new object();
	private bool useConversations;
	private int lastCount = -1;
	private bool disposed;

	public UnreadBadge(AccountManager accountManager, Action<int> setBadge, bool useConversations)
	{
		this.setBadge = setBadge;
		this.useConversations = useConversations;
		inbox = accountManager.GlobalFolders[SpecialFolderType.Inbox];
		timer = new Timer(_ => Update(), null, Timeout.Infinite, Timeout.Infinite);
		inbox.ViewVersionIdChanged += Inbox_ViewVersionIdChanged;
		Schedule();
	}

	/// <summary>Count conversations (with an unread message) instead of messages.</summary>
	public bool UseConversations
	{
		get => useConversations;
		set
		{
			if (useConversations == value)
				return;
			useConversations = value;
			Schedule();
		}
	}

	private void Inbox_ViewVersionIdChanged(object? sender, EventArgs e) => Schedule();

	private void Schedule()
	{
		lock (sync)
		{
			if (!disposed)
				timer.Change(Delay, Timeout.InfiniteTimeSpan);
		}
	}

	private void Update()
	{
		var unread = inbox.GetViewItems<MailItem>().Where(m => m.IsUnread).ToList();
		int count = useConversations ? unread.Select(m => m.ConversationId ?? m.UniqueId).Distinct().Count() : unread.Count;
		lock (sync)
		{
			if (disposed || count == lastCount)
				return;
			lastCount = count;
		}
		setBadge(count);
	}

	public void Dispose()
	{
		lock (sync)
		{
			if (disposed)
				return;
			disposed = true;
			timer.Dispose();
		}
		inbox.ViewVersionIdChanged -= Inbox_ViewVersionIdChanged;
		setBadge(0);
	}
}
