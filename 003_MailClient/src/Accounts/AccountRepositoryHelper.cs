/*
 * Keeps the owner's register and unregister callbacks in step with the physical folders of the
 * account manager's folder-keeping accounts. Every change event funnels into one Refresh: a change
 * to the account list, to a binding account's sub-accounts or to a folder cache. Refresh compares
 * the live accounts and folders with the registered map while holding the lock, then runs the
 * callbacks once the lock is released. The registered map and the set of watched binding accounts
 * are the only shared state, and Dispose empties both.
 */
using MailClient.Collections;
using MailClient.Storage.Application;

namespace MailClient.Accounts;

/// <summary>
/// Tells its owner about every folder of every account that keeps folders: the first callback
/// runs for each folder that appears (at once for those already there), the second for each that
/// goes (with its account, or all of them at Dispose).
/// </summary>
public sealed class AccountRepositoryHelper : IDisposable
{
	private readonly AccountManager accountManager;
	private readonly Action<IAccountWithFolder, Folder> register;
	private readonly Action<IAccountWithFolder, Folder> unregister;
	private readonly object sync = new object();
	private readonly Dictionary<IAccountWithFolder, HashSet<Folder>> registered = new Dictionary<IAccountWithFolder, HashSet<Folder>>();
	private readonly HashSet<IBindingAccount> watchedBindings = new HashSet<IBindingAccount>();
	private bool disposed;

	public AccountRepositoryHelper(AccountManager accountManager, Action<IAccountWithFolder, Folder> register, Action<IAccountWithFolder, Folder> unregister)
	{
		this.accountManager = accountManager;
		this.register = register;
		this.unregister = unregister;
		accountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;
		// This first pass reports every folder already there, so the owner needs no scan of its
		// own.
		Refresh();
	}

	/// <summary>The accounts whose folders are reported.</summary>
	public IReadOnlyList<IAccountWithFolder> Accounts
	{
		get
		{
			lock (sync)
				return registered.Keys.ToList();
		}
	}

	private void Accounts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccount> e) => Refresh();

	private void FolderCache_FoldersChanged(object? sender, EventArgs e) => Refresh();

	private void Refresh()
	{
		var toRegister = new List<(IAccountWithFolder, Folder)>();
		var toUnregister = new List<(IAccountWithFolder, Folder)>();
		lock (sync)
		{
			if (disposed)
				return;
			// Distinct keeps an account that the enumeration yields twice from being subscribed
			// and reported twice; accounts without a folder cache are skipped.
			var accounts = accountManager.AccountsWithFolders.Where(a => a.FolderCache != null).Distinct().ToList();
			foreach (var gone in registered.Keys.Except(accounts).ToList())
			{
				gone.FolderCache.FoldersChanged -= FolderCache_FoldersChanged;
				toUnregister.AddRange(registered[gone].Select(f => (gone, f)));
				registered.Remove(gone);
			}
			foreach (var account in accounts)
			{
				if (!registered.TryGetValue(account, out var folders))
				{
					registered[account] = folders = new HashSet<Folder>();
					account.FolderCache.FoldersChanged += FolderCache_FoldersChanged;
				}
				var current = account.FolderCache.Folders.Where(f => f.IsPhysical).ToList();
				foreach (var folder in folders.Except(current).ToList())
				{
					folders.Remove(folder);
					toUnregister.Add((account, folder));
				}
				// HashSet.Add returns false for a folder already registered, so only folders new
				// since the last pass are reported, and the set is filled in the same step.
				foreach (var folder in current.Where(f => folders.Add(f)))
					toRegister.Add((account, folder));
			}
			// Sub-accounts of binding accounts are among AccountsWithFolders, but their coming and
			// going shows only in the binding's own list, so that list is watched as well.
			var bindings = accountManager.Accounts.OfType<IBindingAccount>().ToList();
			foreach (var binding in watchedBindings.Except(bindings).ToList())
			{
				binding.Accounts.CollectionChanged -= Accounts_CollectionChanged;
				watchedBindings.Remove(binding);
			}
			foreach (var binding in bindings.Where(b => watchedBindings.Add(b)))
				binding.Accounts.CollectionChanged += Accounts_CollectionChanged;
		}
		// Callbacks run after the lock is released, removals before additions: a folder replaced
		// by another is first unregistered, then the new one is registered.
		foreach (var (account, folder) in toUnregister)
			unregister(account, folder);
		foreach (var (account, folder) in toRegister)
			register(account, folder);
	}

	public void Dispose()
	{
		var toUnregister = new List<(IAccountWithFolder, Folder)>();
		lock (sync)
		{
			if (disposed)
				return;
			// Once the flag is set, any Refresh raised by an event still in flight returns without
			// touching the cleared state.
			disposed = true;
			accountManager.Accounts.CollectionChanged -= Accounts_CollectionChanged;
			foreach (var binding in watchedBindings)
				binding.Accounts.CollectionChanged -= Accounts_CollectionChanged;
			watchedBindings.Clear();
			foreach (var pair in registered)
			{
				pair.Key.FolderCache.FoldersChanged -= FolderCache_FoldersChanged;
				toUnregister.AddRange(pair.Value.Select(f => (pair.Key, f)));
			}
			registered.Clear();
		}
		foreach (var (account, folder) in toUnregister)
			unregister(account, folder);
	}
}
