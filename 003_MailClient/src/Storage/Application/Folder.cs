using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Application.IndexedAttachment;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Data;
using MailClient.Storage.Filter;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Forms;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;

namespace MailClient.Storage.Application;

/// <summary>
/// A folder of an account and the items in it. A physical folder is a row of the store's folders table and its
/// items are rows of the items table; a virtual folder (a filtered folder, a search or an aggregate of folders)
/// shows the items of other folders that match its query.
/// </summary>
public class Folder : IViewProvider, IViewProviderWithAccounts, IFilterableViewProvider, INotifyPropertyChanged
{
	/// <summary>
	/// The folder types under their old names.
	/// </summary>
	public static class EFolderType
	{
		public const FolderType FS_ARCHIVE = FolderType.ArchiveFolder;
	}

	static readonly List<WeakReference<Folder>> loadedFolders = new List<WeakReference<Folder>>();

	readonly Dictionary<Type, object> itemLists = new Dictionary<Type, object>();
	readonly List<Folder> queryFolders = new List<Folder>();
	readonly List<Folder> subfolders = new List<Folder>();
	readonly Folder? baseFolder;
	readonly bool recursive;
	readonly char separator;
	DataStore? store;
	int viewVersion;

	public Folder(IAccountWithFolder? account, FolderType type, string name, char separator = '/', FolderFlags flags = FolderFlags.None)
	{
		Account = account;
		Type = type;
		Name = name;
		this.separator = separator;
		Flags = flags;
		lock (loadedFolders)
			loadedFolders.Add(new WeakReference<Folder>(this));
	}

	/// <summary>A virtual folder owned by something else (an aggregate, the invitations list, ...).</summary>
	public Folder(FolderType type, object? owner)
		: this(null, type | FolderType.Virtual, string.Empty)
	{
		Owner = owner;
		if (owner is AggregatedFolderHelper helper)
			foreach (var folder in helper.AggregatedFolders)
				queryFolders.Add(folder);
	}

	/// <summary>A search folder of the given item kind, whose folders and query come from QueryTextAndFolders.</summary>
	public Folder(ItemType itemType, AggregatedFolderHelper helper)
		: this((FolderType)itemType | FolderType.Search, (object)helper)
	{
	}

	Folder(Folder baseFolder, QueryCondition query, bool recursive)
		: this(baseFolder.Account, (baseFolder.Type & FolderType.WithItems) | FolderType.Virtual, baseFolder.Name, baseFolder.separator, baseFolder.Flags)
	{
		this.baseFolder = baseFolder;
		this.recursive = recursive;
		Query = query;
		baseFolder.ViewVersionIdChanged += (s, e) => OnItemsChanged();
	}

	public IAccountWithFolder? Account { get; }

	/// <summary>The id of the folder's account (its Id), or an empty string for a folder of no account.</summary>
	public string AccountId => QueryCondition.GetFieldValue(Account, "Id")?.ToString() ?? string.Empty;

	public object? Owner { get; }

	public string Name { get; private set; }

	public FolderType Type { get; }

	public FolderFlags Flags { get; set; }

	/// <summary>The condition that a virtual folder's items meet, or null.</summary>
	public QueryCondition? Query { get; }

	/// <summary>The stored record of this folder.</summary>
	public readonly FolderData dataObject = new FolderData();

	public long Oid => dataObject.Oid;

	public long Id => Oid;

	public Folder? ParentFolder { get; private set; }

	public IReadOnlyList<Folder> Subfolders => subfolders;

	/// <summary>The folder at the top of this one's tree.</summary>
	public Folder AccountFolder => ParentFolder?.AccountFolder ?? this;

	public string Path => ParentFolder == null ? Name : ParentFolder.Path + separator + Name;

	public string DisplayName => GetProperty<string>(nameof(DisplayName)) ?? Name;

	public string DisplayPath => ParentFolder == null ? DisplayName : ParentFolder.DisplayPath + separator + DisplayName;

	public SpecialFolderType SpecialType
	{
		get => GetProperty<SpecialFolderType?>(nameof(SpecialType)) ?? SpecialFolderType.None;
		set => SetProperty<SpecialFolderType?>(value);
	}

	public bool IsVirtual => (Type & FolderType.Virtual) != 0 || Flags.HasFlag(FolderFlags.IsVirtual);

	public bool IsPhysical => !IsVirtual;

	/// <summary>The folder of a category (a virtual folder that stands for one category name).</summary>
	public bool IsPhysicalOrCategory => IsPhysical || AssociatedCategoryName != null;

	public string? AssociatedCategoryName
	{
		get => GetProperty<string>(nameof(AssociatedCategoryName));
		set => SetProperty(value);
	}

	public QueryTextAndFolders? QueryTextAndFolders { get; set; }

	public bool IsReadOnly
	{
		get => GetProperty<bool?>(nameof(IsReadOnly)) ?? false;
		set => SetProperty<bool?>(value);
	}

	public int? Color
	{
		get => GetProperty<int?>(nameof(Color));
		set => SetProperty(value);
	}

	public bool ExcludeFromToDo
	{
		get => GetProperty<bool?>(nameof(ExcludeFromToDo)) ?? false;
		set => SetProperty<bool?>(value);
	}

	public FolderVisibility Visibility
	{
		get => GetProperty<FolderVisibility?>(nameof(Visibility)) ?? FolderVisibility.Auto;
		set => SetProperty<FolderVisibility?>(value);
	}

	public OfflineSynchronizationMode OfflineSynchronizationMode
	{
		get => GetProperty<OfflineSynchronizationMode?>(nameof(OfflineSynchronizationMode)) ?? OfflineSynchronizationMode.CompleteMessages;
		set => SetProperty<OfflineSynchronizationMode?>(value);
	}

	public OfflineSynchronizationScope OfflineSynchronizationScope
	{
		get => GetProperty<OfflineSynchronizationScope?>(nameof(OfflineSynchronizationScope)) ?? default(OfflineSynchronizationScope);
		set => SetProperty<OfflineSynchronizationScope?>(value);
	}

	public TimeSpan DefaultMeetingLength
	{
		get => TimeSpan.FromMinutes(GetProperty<double?>(nameof(DefaultMeetingLength)) ?? 30);
		set => SetProperty<double?>(value.TotalMinutes);
	}

	public TimeSpan? DefaultReminderAdvance
	{
		get => GetProperty<double?>(nameof(DefaultReminderAdvance)) is double m ? TimeSpan.FromMinutes(m) : TimeSpan.FromMinutes(15);
		set => SetProperty(value?.TotalMinutes);
	}

	public TimeSpan? DefaultTaskReminderAdvance
	{
		get => GetProperty<double?>(nameof(DefaultTaskReminderAdvance)) is double m ? TimeSpan.FromMinutes(m) : null;
		set => SetProperty(value?.TotalMinutes);
	}

	/// <summary>The address of the folder's owner (for a folder shared by someone else), or null.</summary>
	public MailAddress? OwnerAddress { get; set; }

	public MailItem? LastActiveMail { get; set; }

	public ConversationItem? LastActiveConversation { get; set; }

	/// <summary>The contact that was active when the contact list left the folder.</summary>
	public Contact.ContactItem? LastActiveContact { get; set; }

	/// <summary>Whether the last active contact is scrolled into view when the folder is shown again.</summary>
	public bool LastContactEnsureVisible { get; set; }

	/// <summary>The task that was active when the task list left the folder.</summary>
	public Task.TaskItem? LastActiveTask { get; set; }

	/// <summary>Whether the last active task is scrolled into view when the folder is shown again.</summary>
	public bool LastTaskEnsureVisible { get; set; }

	/// <summary>The event that was active when the event list left the folder.</summary>
	public EventItem? LastActiveEvent { get; set; }

	/// <summary>Whether the last active event is scrolled into view when the folder is shown again.</summary>
	public bool LastEventEnsureVisible { get; set; }

	public Color GetColor() => Color is int argb ? System.Drawing.Color.FromArgb(argb) : System.Drawing.Color.Empty;

	/// <summary>The character that separates the names in the folder's path.</summary>
	public char Delimiter => separator;

	/// <summary>A folder not (or no longer) in the store.</summary>
	public bool IsGhost => IsPhysical && Store == null;

	/// <summary>Whether the folder is in a store (its items can be read and changed).</summary>
	public bool Connected => !IsGhost;

	/// <summary>Whether mails of this folder can be moved to an archive (not from the archive itself, drafts, outbox or templates).</summary>
	public bool IsArchivableFolder() => (Type & FolderType.Mail) != 0 && IsPhysical
		&& SpecialType is not (SpecialFolderType.Archive or SpecialFolderType.Drafts or SpecialFolderType.Outbox or SpecialFolderType.OutBox or SpecialFolderType.Templates);

	public bool IsSpamOrTrashFolder() => IsFolderSpamFolder() || SpecialType == SpecialFolderType.Trash || Flags.HasFlag(FolderFlags.Trash);

	public bool IsFolderSpamFolder() => SpecialType is SpecialFolderType.Spam or SpecialFolderType.Junk || Flags.HasFlag(FolderFlags.Spammed);

	/// <summary>Gmail's "All Mail" folder or one of its labels (folders under [Gmail]).</summary>
	public bool IsGmailAllOrLabelFolder() => (Type & FolderType.Labels) == FolderType.Labels || Path.StartsWith("[Gmail]", StringComparison.OrdinalIgnoreCase);

	/// <summary>This folder if it holds items of the given type, else the first folder of its tree that does.</summary>
	public Folder GetSubstituteFolder(FolderType type)
	{
		if ((Type & type) != 0 && IsPhysical)
			return this;
		return AllFolders(AccountFolder).FirstOrDefault(f => (f.Type & type) != 0 && f.IsPhysical) ?? this;
	}

	static IEnumerable<Folder> AllFolders(Folder root) => new[] { root }.Concat(root.subfolders.SelectMany(AllFolders));

	#region items

	public FolderItems<MailItem> MailItems => GetItems<MailItem>();

	public FolderItems<ContactItem> ContactItems => GetItems<ContactItem>();

	public FolderItems<EventItem> EventItems => GetItems<EventItem>();

	public FolderItems<TaskItem> TaskItems => GetItems<TaskItem>();

	public FolderItems<NoteItem> NoteItems => GetItems<NoteItem>();

	public FolderItems<IMMessage> IMItems => GetItems<IMMessage>();

	/// <summary>The chat messages of the folder (the same list as <see cref="IMItems"/>).</summary>
	public FolderItems<IMMessage> ChatMessageItems => IMItems;

	public FolderItems<ConversationItem> ConversationItems => GetItems<ConversationItem>();

	public FolderItems<T> GetItems<T>() where T : StoredItem
	{
		lock (itemLists)
		{
			if (!itemLists.TryGetValue(typeof(T), out var list))
				itemLists[typeof(T)] = list = typeof(T) == typeof(MailItem) ? new ItemCollection<MailItem, IMailRepositoryItem>(this) : new FolderItems<T>(this);
			return (FolderItems<T>)list;
		}
	}

	/// <summary>The physical folder that items added to this one go to.</summary>
	internal Folder PhysicalTarget => IsPhysical ? this : baseFolder?.PhysicalTarget ?? queryFolders.FirstOrDefault(f => f.IsPhysical) ?? this;

	public IEnumerable<T> GetViewItems<T>() where T : StoredItem
	{
		if (typeof(T) == typeof(ConversationItem))
			return (IEnumerable<T>)ConversationItem.Group(GetViewItems<MailItem>());
		IEnumerable<T> source;
		if (baseFolder != null)
			source = (recursive ? AllFolders(baseFolder) : new[] { baseFolder }).SelectMany(f => f.GetViewItems<T>());
		else if (queryFolders.Count > 0 || IsVirtual)
			source = queryFolders.SelectMany(f => f.GetViewItems<T>());
		else
			source = GetItems<T>();
		return Query == null ? source : source.Where(i => Query.Matches(i));
	}

	/// <summary>Reads the folder's items of a kind from the store.</summary>
	internal List<T> LoadItems<T>() where T : StoredItem
	{
		var result = new List<T>();
		var dataStore = Store;
		if (dataStore == null || Oid == 0 && !FindStored())
			return result;
		using var connection = dataStore.OpenConnection();
		using var command = DataStore.CreateCommand(connection, "SELECT id, payload FROM items WHERE folder = @p0 AND kind = @p1", Oid, (long)KindOf(typeof(T)));
		using var reader = command.ExecuteReader();
		while (reader.Read())
		{
			var item = ItemSerializer.Deserialize<T>(reader.GetString(1));
			item.Oid = (ulong)reader.GetInt64(0);
			item.Folder = this;
			result.Add(item);
		}
		return result;
	}

	/// <summary>Writes an item (new or changed) to the store.</summary>
	internal void SaveItem(StoredItem item)
	{
		var dataStore = Store;
		if (!IsPhysical || dataStore == null)
			return;
		EnsureStored();
		string payload = ItemSerializer.Serialize(item);
		using var connection = dataStore.OpenConnection();
		if (item.Oid == 0)
		{
			DataStore.Execute(connection, "INSERT INTO items (folder, kind, payload) VALUES (@p0, @p1, @p2)", Oid, (long)KindOf(item.GetType()), payload);
			using var command = DataStore.CreateCommand(connection, "SELECT last_insert_rowid()");
			item.Oid = (ulong)(long)command.ExecuteScalar()!;
		}
		else
		{
			DataStore.Execute(connection, "UPDATE items SET folder = @p0, payload = @p1 WHERE id = @p2", Oid, payload, (long)item.Oid);
			OnItemChanged(item);
		}
	}

	internal void DeleteItem(StoredItem item)
	{
		var dataStore = Store;
		if (dataStore != null && item.Oid != 0)
		{
			using var connection = dataStore.OpenConnection();
			DataStore.Execute(connection, "DELETE FROM items WHERE id = @p0", (long)item.Oid);
		}
		item.Folder = null;
		item.Oid = 0;
	}

	void OnItemChanged(StoredItem item)
	{
		var method = typeof(Folder).GetMethod(nameof(GetItems))!.MakeGenericMethod(item.GetType());
		var list = method.Invoke(this, null);
		list!.GetType().GetMethod("OnItemChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!.Invoke(list, new object[] { item });
	}

	static ItemType KindOf(Type type) => type.Name switch
	{
		nameof(MailItem) => ItemType.Mail,
		nameof(ContactItem) => ItemType.Contact,
		nameof(EventItem) => ItemType.Event,
		nameof(TaskItem) => ItemType.Task,
		nameof(NoteItem) => ItemType.Note,
		nameof(IMMessage) => ItemType.Chat,
		nameof(IndexedAttachmentItem) => ItemType.IndexedAttachment,
		_ => ItemType.None,
	};

	#endregion

	#region store

	/// <summary>The data store that holds this folder: the one given, the parent's, or the profile's.</summary>
	public DataStore? Store
	{
		get => store ?? ParentFolder?.Store ?? DataStore.Default;
		set => store = value;
	}

	bool FindStored()
	{
		var dataStore = Store;
		if (dataStore == null || !IsPhysical)
			return false;
		using var connection = dataStore.OpenConnection();
		using var command = DataStore.CreateCommand(connection, "SELECT id, properties FROM folders WHERE account = @p0 AND path = @p1 AND type = @p2", AccountId, Path, (long)Type);
		using var reader = command.ExecuteReader();
		if (!reader.Read())
			return false;
		dataObject.Oid = reader.GetInt64(0);
		if (!reader.IsDBNull(1))
			foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, object?>>(reader.GetString(1)) ?? new Dictionary<string, object?>())
				if (!dataObject.Properties.ContainsKey(pair.Key))
					dataObject.Properties[pair.Key] = pair.Value;
		return true;
	}

	/// <summary>Makes sure that the folder has its row in the store.</summary>
	internal void EnsureStored()
	{
		if (Oid != 0 || FindStored())
			return;
		ParentFolder?.EnsureStored();
		using var connection = Store!.OpenConnection();
		DataStore.Execute(connection, "INSERT INTO folders (parent, account, path, type, flags, properties) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
			ParentFolder?.Oid ?? 0, AccountId, Path, (long)Type, (long)Flags, JsonConvert.SerializeObject(dataObject.Properties));
		using var command = DataStore.CreateCommand(connection, "SELECT last_insert_rowid()");
		dataObject.Oid = (long)command.ExecuteScalar()!;
	}

	T? GetProperty<T>(string name)
	{
		if (Oid == 0)
			FindStored();
		if (!dataObject.Properties.TryGetValue(name, out var value) || value == null)
			return default;
		var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
		return (T)(target.IsEnum ? Enum.ToObject(target, Convert.ToInt64(value)) : Convert.ChangeType(value, target));
	}

	void SetProperty<T>(T value, [CallerMemberName] string name = "")
	{
		if (Equals(GetProperty<T>(name), value))
			return;
		dataObject.Properties[name] = value is Enum e ? Convert.ToInt64(e) : value;
		if (IsPhysical && Store != null)
		{
			EnsureStored();
			using var connection = Store.OpenConnection();
			DataStore.Execute(connection, "UPDATE folders SET properties = @p0 WHERE id = @p1", JsonConvert.SerializeObject(dataObject.Properties), Oid);
		}
		OnPropertyChanged(name);
	}

	/// <summary>Makes a folder a subfolder of this one.</summary>
	public void AddSubfolder(Folder folder)
	{
		folder.ParentFolder?.subfolders.Remove(folder);
		folder.ParentFolder = this;
		subfolders.Add(folder);
	}

	/// <summary>Deletes the folder, its subfolders and their items from the store.</summary>
	public void Delete(CancellationToken cancellationToken)
	{
		foreach (var subfolder in subfolders.ToList())
		{
			cancellationToken.ThrowIfCancellationRequested();
			subfolder.Delete(cancellationToken);
		}
		if (Store != null && (Oid != 0 || FindStored()))
		{
			using var connection = Store.OpenConnection();
			DataStore.Execute(connection, "DELETE FROM items WHERE folder = @p0", Oid);
			DataStore.Execute(connection, "DELETE FROM folders WHERE id = @p0", Oid);
		}
		dataObject.Oid = 0;
		ParentFolder?.subfolders.Remove(this);
		ParentFolder = null;
		Unload(this);
		OnItemsChanged();
	}

	/// <summary>Forgets the items that folders keep in memory (they are read again when used).</summary>
	public static void Unload()
	{
		lock (loadedFolders)
		{
			foreach (var reference in loadedFolders.ToList())
				if (reference.TryGetTarget(out var folder))
					Unload(folder);
				else
					loadedFolders.Remove(reference);
		}
	}

	static void Unload(Folder folder)
	{
		lock (folder.itemLists)
			foreach (var list in folder.itemLists.Values)
				list.GetType().GetMethod("Unload", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!.Invoke(list, null);
	}

	#endregion

	#region views

	public object ViewVersionId => viewVersion;

	public event EventHandler? ViewVersionIdChanged;

	internal void OnItemsChanged()
	{
		viewVersion++;
		ViewVersionIdChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>A virtual folder of this folder's items (and its subfolders' when recursive) that match the query.</summary>
	public Folder CreateFilteredFolder(QueryCondition query, bool recursive = true) => new Folder(this, query, recursive);

	public IViewProvider CreateFilteredViewProvider(QueryCondition query) => CreateFilteredFolder(query);

	/// <summary>Adds a folder whose items this (aggregating) folder shows.</summary>
	public void AddQueryFolder(Folder folder)
	{
		queryFolders.Add(folder);
		folder.ViewVersionIdChanged += QueryFolder_ViewVersionIdChanged;
		OnItemsChanged();
	}

	public void RemoveQueryFolder(Folder folder)
	{
		if (queryFolders.Remove(folder))
		{
			folder.ViewVersionIdChanged -= QueryFolder_ViewVersionIdChanged;
			OnItemsChanged();
		}
	}

	void QueryFolder_ViewVersionIdChanged(object? sender, EventArgs e) => OnItemsChanged();

	public IEnumerable<IAccountWithFolder> Accounts => Account != null ? new[] { Account } : queryFolders.Select(f => f.Account).OfType<IAccountWithFolder>().Distinct();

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
		=> new ItemView<IMMessage>(this, dispatcher, cancellationToken, new[] { new SortField("Date") });

	#endregion

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>Raised when a property of any folder changes (the sender is the folder).</summary>
	public static event PropertyChangedEventHandler? AnyFolderPropertyChanged;

	/// <summary>Raised when the mail classification of the folder's items changes.</summary>
	public event EventHandler? MailClassificationChanged;

	internal void OnMailClassificationChanged() => MailClassificationChanged?.Invoke(this, EventArgs.Empty);

	protected void OnPropertyChanged(string propertyName)
	{
		var e = new PropertyChangedEventArgs(propertyName);
		PropertyChanged?.Invoke(this, e);
		AnyFolderPropertyChanged?.Invoke(this, e);
	}

	public override string ToString() => DisplayName;

	/// <summary>Makes the folder a subfolder of this one and gives it its row in the store; the folder, now in the tree.</summary>
	public Folder CreateFolder(Folder folder)
	{
		AddSubfolder(folder);
		folder.EnsureStored();
		return folder;
	}

	/// <summary>Asks the folder's account to bring its folders up to date with the server.</summary>
	public void Synchronize(bool full, bool flagsOnly)
	{
		if (Account is MailClient.Accounts.SynchronizableAccount account)
			account.Synchronize(send: false, receive: true, automatic: false);
	}

	/// <summary>The folder of the special type in this folder's tree (this folder first); this folder itself when the tree has none.</summary>
	public Folder GetSpecialFolderWithFallback(SpecialFolderType type)
	{
		return AllFolders(this).FirstOrDefault(f => f.SpecialType == type) ?? this;
	}
	/// <summary>
	/// Whether messages of the folder can be recovered: a stored mail folder that holds messages
	/// marked for deletion but not removed yet (recovering takes the mark off).
	/// </summary>
	public bool SupportsRecoverEmails =>
		IsPhysical && !IsGhost && (Type & FolderType.Mail) != 0 && MailItems.Any(m => (m.Flags & MailItem.IsMarkedForDeletion) != 0);

	/// <summary>
	/// Gives the folder a new name (its display name follows it): its stored path and those of its
	/// subfolders are changed with it.
	/// </summary>
	public void Rename(string newName)
	{
		var tree = AllFolders(this).ToList();
		foreach (var folder in tree)
			if (folder.Oid == 0)
				folder.FindStored();
		Name = newName;
		dataObject.Properties.Remove(nameof(DisplayName));
		if (IsPhysical && Store != null)
		{
			using var connection = Store.OpenConnection();
			foreach (var folder in tree.Where(f => f.Oid != 0))
				DataStore.Execute(connection, "UPDATE folders SET path = @p0, properties = @p1 WHERE id = @p2",
					folder.Path, JsonConvert.SerializeObject(folder.dataObject.Properties), folder.Oid);
		}
		OnPropertyChanged(nameof(Name));
		OnPropertyChanged(nameof(DisplayName));
	}

	/// <summary>
	/// Reads the folder-sharing invitation the message carries, on a pool thread; <paramref name="completed"/> is
	/// given it (null for a message that carries none, or when reading failed: the args tell why).
	/// </summary>
	public void GetSharingInvitationInfo(MailClient.Storage.Application.Mail.MailItem mail, CancellationToken cancellationToken,
		Action<SharingCompletedEventArgs, SharingInvitationInfo?> completed)
	{
		if (!mail.HasAttachments)
		{
			completed(new SharingCompletedEventArgs(CompletionStatus.Complete), null);
			return;
		}
		System.Threading.Tasks.Task.Run(() =>
		{
			if (cancellationToken.IsCancellationRequested)
			{
				completed(new SharingCompletedEventArgs(CompletionStatus.Cancelled), null);
				return;
			}
			SharingInvitationInfo? invitation;
			try
			{
				invitation = SharingInvitationInfo.FromAttachments(mail.Attachments);
			}
			catch (Exception ex) when (ex is IOException or InvalidOperationException)
			{
				completed(new SharingCompletedEventArgs(CompletionStatus.Failed, ex), null);
				return;
			}
			completed(new SharingCompletedEventArgs(CompletionStatus.Complete), invitation);
		});
	}

	/// <summary>
	/// Accepts the folder-sharing invitation the message carries: the folder's account opens the shared folder,
	/// which <paramref name="completed"/> is given. An account that cannot open shared folders ends it with a
	/// <see cref="NotSupportedException"/>.
	/// </summary>
	public void AcceptSharingInvitation(MailClient.Storage.Application.Mail.MailItem mail, CancellationToken cancellationToken,
		Action<SharingCompletedEventArgs, Folder?> completed)
	{
		System.Threading.Tasks.Task.Run(async () =>
		{
			try
			{
				if (Account is not IFolderSharingAccount sharingAccount)
					throw new NotSupportedException();
				var invitation = SharingInvitationInfo.FromAttachments(mail.Attachments) ?? throw new InvalidOperationException();
				Folder folder = await sharingAccount.AcceptSharingInvitationAsync(invitation, cancellationToken).ConfigureAwait(false);
				completed(new SharingCompletedEventArgs(CompletionStatus.Complete), folder);
			}
			catch (OperationCanceledException)
			{
				completed(new SharingCompletedEventArgs(CompletionStatus.Cancelled), null);
			}
			catch (Exception ex)
			{
				completed(new SharingCompletedEventArgs(CompletionStatus.Failed, ex), null);
			}
		});
	}
	/// <summary>The stores of the items of the folder's account, or null for a folder of no account.</summary>
	public MailClient.Storage.ItemRepositories? ItemRepositories => Account?.ItemRepositories;
}
