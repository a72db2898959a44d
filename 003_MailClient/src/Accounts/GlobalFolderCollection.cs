/*
 * Keeps virtual folders that each gather real folders from every account with folders except the
 * search-folder account, one per special-folder part and one per item kind. Each is made on first
 * request, cached, and filled through AddQueryFolder and RemoveQueryFolder. The gathered map
 * records what each one holds, so Refresh applies only the difference. Collecting accounts hooks
 * their SpecialFolderPathChanged and FoldersChanged events. Those events and changes to the
 * account list rerun RefreshAll over every virtual folder made so far, and Dispose unhooks
 * everything.
 */
using MailClient.Collections;
using MailClient.Storage.Application;

namespace MailClient.Accounts;

/// <summary>
/// Folders that gather folders of all accounts: by the part they play (all inboxes, all outboxes,
/// all trash folders...) or by the kind of item they hold (all mail, all contacts...). Each stays
/// the same folder object and follows the accounts as they come and go.
/// </summary>
public class GlobalFolderCollection : IDisposable
{
	private readonly AccountManager accountManager;
	private readonly object sync = new object();
	private readonly Dictionary<SpecialFolderType, Folder> bySpecialType = new Dictionary<SpecialFolderType, Folder>();
	private readonly Dictionary<ItemType, Folder> byItemType = new Dictionary<ItemType, Folder>();
	/// <summary>
	/// For each virtual folder, the source folders it has been given; Refresh diffs against this
	/// set.
	/// </summary>
	private readonly Dictionary<Folder, HashSet<Folder>> gathered = new Dictionary<Folder, HashSet<Folder>>();
	/// <summary>
	/// Accounts whose events are hooked; CurrentAccounts runs on every refresh, and this set keeps
	/// an account from being hooked twice.
	/// </summary>
	private readonly HashSet<IAccountWithFolder> watchedAccounts = new HashSet<IAccountWithFolder>();

	public GlobalFolderCollection(AccountManager accountManager)
	{
		this.accountManager = accountManager;
		accountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;
	}

	/// <summary>The folder that shows the folders of this part from all accounts.</summary>
	public Folder this[SpecialFolderType type]
	{
		get
		{
			lock (sync)
			{
				if (!bySpecialType.TryGetValue(type, out Folder? folder))
				{
					// The type is the part's item type plus Virtual; for example, the Contacts
					// part gives Contact | Virtual.
					folder = new Folder(FolderTypeOf(type) | FolderType.Virtual, this);
					bySpecialType[type] = folder;
					// Filled at once, still inside the lock; RefreshAll keeps it current after
					// that.
					Refresh(folder, SpecialFolders(type));
				}
				return folder;
			}
		}
	}

	/// <summary>The folder that shows every folder holding this kind of item, from all accounts.</summary>
	public Folder this[ItemType type]
	{
		get
		{
			lock (sync)
			{
				if (!byItemType.TryGetValue(type, out Folder? folder))
				{
					// The ItemType value is used directly as FolderType bits, joined with Virtual.
					folder = new Folder((FolderType)type | FolderType.Virtual, this);
					byItemType[type] = folder;
					Refresh(folder, ItemFolders(type));
				}
				return folder;
			}
		}
	}

	private static FolderType FolderTypeOf(SpecialFolderType type)
	{
		switch (type)
		{
			case SpecialFolderType.Calendar:
				return FolderType.Calendar;
			case SpecialFolderType.Task:
				return FolderType.Task;
			case SpecialFolderType.Contact:
			case SpecialFolderType.ContactAlt:
			case SpecialFolderType.ContactSpecial:
			case SpecialFolderType.Contacts:
			case SpecialFolderType.LocalContacts:
			case SpecialFolderType.MailSharedContacts:
				return FolderType.Contact;
			// Any part not listed above gathers mail folders.
			default:
				return FolderType.Mail;
		}
	}

	private List<IAccountWithFolder> CurrentAccounts()
	{
		// Distinct keeps one entry per account even if the manager lists an account more than
		// once.
		var accounts = accountManager.AccountsWithFolders.Where(a => a != accountManager.SearchFolderAccount).Distinct().ToList();
		foreach (var account in accounts)
		{
			// Hooking happens as a side effect of collecting, so an account is watched from the
			// first refresh that sees it.
			if (watchedAccounts.Add(account))
			{
				account.SpecialFolderPathChanged += Account_SpecialFolderPathChanged;
				account.FolderCache.FoldersChanged += FolderCache_FoldersChanged;
			}
		}
		return accounts;
	}

	/// <summary>
	/// Accounts with no folder for the part give null, and OfType&lt;Folder&gt; drops those.
	/// </summary>
	private List<Folder> SpecialFolders(SpecialFolderType type) => CurrentAccounts().Select(a => a.GetSpecialFolder(type)).OfType<Folder>().ToList();

	/// <summary>
	/// Takes physical folders whose type shares at least one bit with the kind, so a folder typed
	/// Mail | Contact is gathered under both mail and contacts.
	/// </summary>
	private List<Folder> ItemFolders(ItemType type) => CurrentAccounts().SelectMany(a => a.FolderCache.Folders).Where(f => f.IsPhysical && (f.Type & (FolderType)type) != 0).ToList();

	private void Refresh(Folder globalFolder, List<Folder> folders)
	{
		if (!gathered.TryGetValue(globalFolder, out HashSet<Folder>? current))
			gathered[globalFolder] = current = new HashSet<Folder>();
		// Removes first the folders no longer listed; ToList copies them because current changes
		// inside the loop.
		foreach (var folder in current.Except(folders).ToList())
		{
			globalFolder.RemoveQueryFolder(folder);
			current.Remove(folder);
		}
		// Then adds only the folders not yet held, so a folder is never added to the same virtual
		// folder twice.
		foreach (var folder in folders.Where(f => !current.Contains(f)).ToList())
		{
			globalFolder.AddQueryFolder(folder);
			current.Add(folder);
		}
	}

	private void RefreshAll()
	{
		lock (sync)
		{
			foreach (var pair in bySpecialType)
				Refresh(pair.Value, SpecialFolders(pair.Key));
			foreach (var pair in byItemType)
				Refresh(pair.Value, ItemFolders(pair.Key));
		}
	}

	private void Accounts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccount> e)
	{
		if (e.OldItems != null)
		{
			lock (sync)
			{
				// For a removed binding account, its sub-accounts with folders are unhooked as
				// well, since CurrentAccounts may have hooked them one by one.
				foreach (var account in e.OldItems.OfType<IAccountWithFolder>().Concat(e.OldItems.OfType<IBindingAccount>().SelectMany(b => b.Accounts.OfType<IAccountWithFolder>())))
				{
					if (watchedAccounts.Remove(account))
					{
						account.SpecialFolderPathChanged -= Account_SpecialFolderPathChanged;
						account.FolderCache.FoldersChanged -= FolderCache_FoldersChanged;
					}
				}
			}
		}
		// Also runs for additions; CurrentAccounts inside the refresh finds and hooks the new
		// accounts.
		RefreshAll();
	}

	private void Account_SpecialFolderPathChanged(IAccountWithFolder account, SpecialFolderType type, string oldPath, string newPath) => RefreshAll();

	/// <summary>
	/// Any folder made or removed in any watched account reruns the refresh of every virtual
	/// folder.
	/// </summary>
	private void FolderCache_FoldersChanged(object? sender, EventArgs e) => RefreshAll();

	public void Dispose()
	{
		// Unhooked first, so an account change during the loop below no longer reaches this
		// object.
		accountManager.Accounts.CollectionChanged -= Accounts_CollectionChanged;
		lock (sync)
		{
			foreach (var account in watchedAccounts)
			{
				account.SpecialFolderPathChanged -= Account_SpecialFolderPathChanged;
				account.FolderCache.FoldersChanged -= FolderCache_FoldersChanged;
			}
			watchedAccounts.Clear();
		}
	}
}
