using MailClient.Collections;
using MailClient.Protocols;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Accounts;

/// <summary>
/// An account made of sub-accounts, keeping their items in its folders, one for each sub-configuration: going online or offline and
/// synchronizing reach all of them, and sub-accounts come and go with their configurations.
/// </summary>
public abstract class BindingAccountBase : SynchronizableAccount, IBindingAccount, IAccountWithFolder
{
	protected BindingAccountBase(BindingAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController, FolderType itemTypes)
		: base(configuration, localDataStore, roamingDataStore, interactionController)
	{
		FolderCache = new FolderCache(this, localDataStore, configuration.AccountName, itemTypes);
		foreach (var subConfiguration in configuration.AccountConfigurations)
			AddSubAccount(subConfiguration);
		configuration.AccountConfigurations.CollectionChanged += AccountConfigurations_CollectionChanged;
	}

	public AccountCollection Accounts { get; } = new AccountCollection();

	public BindingAccountConfiguration BindingConfiguration => (BindingAccountConfiguration)Configuration;

	public event SpecialFolderPathChangedEventHandler? SpecialFolderPathChanged;

	/// <summary>The folder that plays the part; unless only saved ones are asked for, a missing one is made.</summary>
	public Folder? GetSpecialFolder(SpecialFolderType type, bool savedOnly = false)
	{
		var folder = FolderCache.GetSpecialFolder(type);
		if (folder != null || savedOnly || !CanHaveSpecialFolder(type))
			return folder;
		var (name, folderType) = DefaultSpecialFolder(type);
		return name == null ? null : FolderCache.GetOrCreateFolder(name, folderType, type);
	}

	/// <summary>Whether the account has (or can make) a folder for the part.</summary>
	public virtual bool CanHaveSpecialFolder(SpecialFolderType type) => DefaultSpecialFolder(type).Name != null;

	/// <summary>The name and kind of the folder made for a part when the account has none.</summary>
	protected virtual (string? Name, FolderType Type) DefaultSpecialFolder(SpecialFolderType type) => type switch
	{
		SpecialFolderType.Inbox => ("Inbox", FolderType.Inbox),
		SpecialFolderType.Sent or SpecialFolderType.SentItems => ("Sent", FolderType.Mail),
		SpecialFolderType.Drafts => ("Drafts", FolderType.Mail),
		SpecialFolderType.Trash => ("Trash", FolderType.Mail),
		SpecialFolderType.Outbox or SpecialFolderType.OutBox => ("Outbox", FolderType.Mail),
		SpecialFolderType.Spam or SpecialFolderType.Junk => ("Junk", FolderType.Mail),
		SpecialFolderType.Archive => ("Archive", FolderType.ArchiveFolder),
		SpecialFolderType.Templates => ("Templates", FolderType.Mail),
		SpecialFolderType.Snoozed => ("Snoozed", FolderType.Mail),
		SpecialFolderType.ScheduledSent => ("Scheduled", FolderType.Mail),
		SpecialFolderType.Calendar => ("Calendar", FolderType.Calendar),
		SpecialFolderType.Contact or SpecialFolderType.Contacts => ("Contacts", FolderType.Contact),
		SpecialFolderType.Task => ("Tasks", FolderType.Task),
		_ => (null, FolderType.None),
	};

	/// <summary>Moves the part a special folder plays to another folder.</summary>
	public void SetSpecialFolder(SpecialFolderType type, Folder folder)
	{
		var old = FolderCache.GetSpecialFolder(type);
		if (old == folder)
			return;
		if (old != null)
			old.SpecialType = SpecialFolderType.None;
		folder.SpecialType = type;
		SpecialFolderPathChanged?.Invoke(this, type, old?.Path ?? string.Empty, folder.Path);
	}

	/// <summary>The folders that hold items of the kind, the special one of the kind first.</summary>
	public IEnumerable<Folder> GetHomeSet(FolderType type)
	{
		var folders = FolderCache.Folders.Where(f => (f.Type & type & FolderType.WithItems) != 0 && f.IsPhysical).ToList();
		var special = type switch
		{
			FolderType.Mail or FolderType.Inbox => GetSpecialFolder(SpecialFolderType.Inbox, true),
			FolderType.Calendar => GetSpecialFolder(SpecialFolderType.Calendar),
			FolderType.Contact => GetSpecialFolder(SpecialFolderType.Contacts),
			FolderType.Task => GetSpecialFolder(SpecialFolderType.Task),
			_ => null,
		};
		if (special != null)
		{
			folders.Remove(special);
			folders.Insert(0, special);
		}
		return folders;
	}

	public string GetAccountRepositoryPath() => Path.Combine("Accounts", Configuration.ConfigurationUID);

	/// <summary>Where the account's items are kept: the data store and the account's folder in it.</summary>
	public string ConnectionString => Path.Combine(LocalDataStore.Location, GetAccountRepositoryPath());

	/// <summary>Whether the account is set up to do anything: one of its sub-accounts is enabled.</summary>
	public virtual bool IsSet() => Accounts.Any(a => a.Configuration.Enabled);

	protected override void Connect()
	{
		foreach (var account in Accounts.ToList())
		{
			if (account.Configuration.Enabled)
				account.GoOnline();
		}
	}

	protected override void Disconnect()
	{
		foreach (var account in Accounts.ToList())
			account.GoOffline(OfflineReason.OfflineAccount);
	}

	protected override void SendPending(WorkerStatus status, bool automatic)
	{
		foreach (var account in Accounts.OfType<SynchronizableAccount>().ToList())
			account.SynchronizeNow(true, false, automatic);
	}

	protected override void ReceiveNew(WorkerStatus status, bool automatic)
	{
		foreach (var account in Accounts.OfType<SynchronizableAccount>().ToList())
			account.SynchronizeNow(false, true, automatic);
	}

	private void AddSubAccount(IAccountConfiguration subConfiguration)
	{
		var account = subConfiguration.CreateAccount(LocalDataStore, RoamingDataStore, this, InteractionController);
		Accounts.Add(account);
		if (IsOnline && subConfiguration.Enabled)
			account.GoOnline();
	}

	private void AccountConfigurations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccountConfiguration> e)
	{
		if (e.OldItems != null)
		{
			foreach (var old in e.OldItems)
			{
				var account = Accounts.FirstOrDefault(a => a.Configuration == old);
				if (account != null)
				{
					Accounts.Remove(account);
					account.Dispose();
				}
			}
		}
		if (e.NewItems != null)
		{
			foreach (var added in e.NewItems)
				AddSubAccount(added);
		}
	}

	public override void Dispose()
	{
		BindingConfiguration.AccountConfigurations.CollectionChanged -= AccountConfigurations_CollectionChanged;
		base.Dispose();
		foreach (var account in Accounts.ToList())
			account.Dispose();
	}

	public MailClient.Storage.ItemRepositories ItemRepositories => new MailClient.Storage.ItemRepositories(this);
}
