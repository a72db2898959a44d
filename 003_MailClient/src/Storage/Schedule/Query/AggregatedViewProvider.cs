using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Query;
using MailClient.UI;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Several folders viewed as one, optionally restricted by a query.
/// </summary>
public class AggregatedViewProvider : IViewProvider, IViewProviderWithAccounts
{
	readonly List<(Folder Folder, bool IncludeSubfolders)> folders = new List<(Folder, bool)>();
	QueryCondition? query;
	int viewVersion;

	public AggregatedViewProvider(AccountManager accountManager)
	{
		AccountManager = accountManager;
	}

	public AccountManager AccountManager { get; }

	/// <summary>The condition that the items shown meet, or null for all of them.</summary>
	public QueryCondition? Query
	{
		get => query;
		set
		{
			query = value;
			OnViewVersionIdChanged();
		}
	}

	public IEnumerable<Folder> AggregatedFolders => folders.Select(f => f.Folder).ToList();

	public IEnumerable<IAccountWithFolder> Accounts => folders.Select(f => f.Folder.Account).OfType<IAccountWithFolder>().Distinct().ToList();

	/// <summary>Adds a folder (and its subfolders, when asked) to the view.</summary>
	public void Add(Folder folder, bool includeSubfolders)
	{
		if (folders.Any(f => f.Folder == folder))
			return;
		folders.Add((folder, includeSubfolders));
		folder.ViewVersionIdChanged += Folder_ViewVersionIdChanged;
		OnViewVersionIdChanged();
	}

	public bool Remove(Folder folder)
	{
		if (folders.RemoveAll(f => f.Folder == folder) == 0)
			return false;
		folder.ViewVersionIdChanged -= Folder_ViewVersionIdChanged;
		OnViewVersionIdChanged();
		return true;
	}

	/// <summary>Makes the given folder the only one of the view.</summary>
	public void ClearAndAdd(Folder folder)
	{
		Clear();
		Add(folder, true);
	}

	protected void Clear()
	{
		foreach (var (folder, _) in folders)
			folder.ViewVersionIdChanged -= Folder_ViewVersionIdChanged;
		folders.Clear();
		OnViewVersionIdChanged();
	}

	void Folder_ViewVersionIdChanged(object? sender, EventArgs e) => OnViewVersionIdChanged();

	public object ViewVersionId => viewVersion;

	public event EventHandler? ViewVersionIdChanged;

	protected void OnViewVersionIdChanged()
	{
		viewVersion++;
		ViewVersionIdChanged?.Invoke(this, EventArgs.Empty);
	}

	static IEnumerable<Folder> WithSubfolders(Folder folder) => new[] { folder }.Concat(folder.Subfolders.SelectMany(WithSubfolders));

	public IEnumerable<T> GetViewItems<T>() where T : StoredItem
	{
		var items = folders.SelectMany(f => f.IncludeSubfolders ? WithSubfolders(f.Folder) : new[] { f.Folder }).Distinct().SelectMany(f => f.GetViewItems<T>());
		return query == null ? items : items.Where(i => query.Matches(i));
	}

	public ItemView<MailItem> CreateMailView(IUIDispatcher dispatcher, CancellationToken cancellationToken, ViewModifiers? viewModifiers = null, SortField[]? sortFields = null)
		=> new ItemView<MailItem>(this, dispatcher, cancellationToken, sortFields);

	public ItemView<ConversationItem> CreateConversationView(IUIDispatcher dispatcher, CancellationToken cancellationToken, ViewModifiers? viewModifiers = null, SortField[]? sortFields = null)
		=> new ItemView<ConversationItem>(this, dispatcher, cancellationToken, sortFields);

	public ItemView<ContactItem> CreateContactView(IUIDispatcher dispatcher, CancellationToken cancellationToken, SortField[]? sortFields = null)
		=> new ItemView<ContactItem>(this, dispatcher, cancellationToken, sortFields);

	public ItemView<EventItem> CreateEventView(IUIDispatcher dispatcher, CancellationToken cancellationToken, IEnumerable<TimeInterval>? intervals = null, params SortField[] sortFields)
		=> new ItemView<EventItem>(this, dispatcher, cancellationToken, sortFields);

	public ItemView<TaskItem> CreateTaskView(IUIDispatcher dispatcher, CancellationToken cancellationToken, IEnumerable<TimeInterval>? intervals, int maxOccurrences, SortField[]? sortFields = null)
		=> new ItemView<TaskItem>(this, dispatcher, cancellationToken, sortFields);

	public ItemView<IMMessage> CreateChatMessageView(IUIDispatcher dispatcher, CancellationToken cancellationToken)
		=> new ItemView<IMMessage>(this, dispatcher, cancellationToken, new[] { new SortField("Time") });
}
