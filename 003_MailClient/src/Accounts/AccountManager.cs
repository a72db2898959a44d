using System.Net.NetworkInformation;
using MailClient.Accounts.IM;
using MailClient.Accounts.Mail;
using MailClient.Collections;
using MailClient.Licensing;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Accounts;

/// <summary>
/// Keeps the account configurations and the accounts made from them: an account is made for every
/// enabled configuration and goes when its configuration is removed or disabled. It brings the
/// accounts online and offline as the user, the network and the licence allow, and starts sending
/// and receiving for one account or all of them.
/// </summary>
public class AccountManager : IForcedOfflineController, IDisposable
{
	/// <summary>The name of the table of the account configurations.</summary>
	public const string ConfigurationsTableName = "AccountConfigurations";

	private const string DefaultAccountSettingsKey = "DefaultAccount";
	private const string EnableAuthLogSettingsKey = "EnableAuthLog";
	private const string LocalAccountUID = "LocalFolders";
	private const string LocalAccountName = "Local Folders";
	private const string ArchiveAccountUID = "Archive";
	private const string ArchiveAccountName = "Archive";
	private const string SearchFolderAccountUID = "SearchFolders";
	private const string SearchFolderAccountName = "Search Folders";
	private const string SystemAccountUID = "System";
	private const string SystemAccountName = "System";
	private const string UnsafeContentWhitelistFolderName = "UnsafeContentWhitelist";

	protected readonly DataStore localDataStore;
	protected readonly DataStore roamingDataStore;
	protected readonly IInteractionController interactionController;
	protected readonly IMasterPasswordManager masterPasswordManager;
	protected readonly MailClient.Settings.Settings settings;
	protected readonly BaseSnippetList snippets;
	protected readonly Action<string> logger;

	/// <summary>How often all accounts are sent and received, or null for never.</summary>
	protected TimeSpan? checkForNewMessagesFrequency;

	/// <summary>Set once <see cref="InitializeOnlineMode"/> has run.</summary>
	protected bool initializedOnlineMode;

	/// <summary>Set while the licence keeps the program offline.</summary>
	protected bool forcedOffline;

	/// <summary>Whether the network is available.</summary>
	protected bool systemOnline;

	private bool userOnline;
	private readonly Dictionary<IAccountConfiguration, DateTime?> oAuthNotifications = new Dictionary<IAccountConfiguration, DateTime?>();
	private readonly object sync = new object();
	private MailAccount? fallbackMailAccount;
	private MailAccount? archiveAccount;
	private MailAccount? searchFolderAccount;
	private MailAccount? systemAccount;
	private GlobalFolderCollection? globalFolders;
	private bool disposed;

	protected AccountManager(DataStore localDataStore, DataStore roamingDataStore, bool userOnline, IInteractionController interactionController, IMasterPasswordManager masterPasswordManager, MailClient.Settings.Settings settings, BaseSnippetList snippets, Action<string> logger, IAccountJsonSerializerContext jsonContext)
	{
		this.localDataStore = localDataStore;
		this.roamingDataStore = roamingDataStore;
		this.userOnline = userOnline;
		this.interactionController = interactionController;
		this.masterPasswordManager = masterPasswordManager;
		this.settings = settings;
		this.snippets = snippets;
		this.logger = logger;
		JsonContext = jsonContext;
		systemOnline = DontGoOfflineWhenNetworkDown || NetworkInterface.GetIsNetworkAvailable();

		Accounts = new AccountCollection();
		Accounts.CollectionChanged += Accounts_CollectionChanged;
		Accounts.OnlineChanging += Accounts_OnlineChanging;

		AccountConfigurations = CreateAccountConfigurationCollection(roamingDataStore, masterPasswordManager, interactionController, ConfigurationsTableName);
		foreach (var configuration in AccountConfigurations)
		{
			configuration.PropertyChanged += Configuration_PropertyChanged;
			if (!string.IsNullOrEmpty(configuration.AccountGroup) && !AccountGroups.Contains(configuration.AccountGroup))
				AccountGroups.Add(configuration.AccountGroup);
			if (configuration.Enabled)
				CreateAccount(configuration);
		}
		AccountConfigurations.CollectionChanged += AccountConfigurations_CollectionChanged;

		NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
	}

	/// <summary>When set, losing the network does not take the accounts offline.</summary>
	public static bool DontGoOfflineWhenNetworkDown { get; set; }

	protected IAccountJsonSerializerContext JsonContext { get; }

	/// <summary>The serializer context of the configurations, for other configuration stores (online meetings, cloud storage).</summary>
	internal IAccountJsonSerializerContext ConfigurationSerializerContext => JsonContext;

	/// <summary>Where the configurations are kept (their store is shared with online meeting and cloud storage configurations).</summary>
	internal DataStore ConfigurationDataStore => roamingDataStore;

	internal IMasterPasswordManager MasterPasswordManager => masterPasswordManager;

	internal DataStore LocalDataStore => localDataStore;

	internal IInteractionController InteractionController => interactionController;

	/// <summary>The accounts, one for each enabled top-level configuration.</summary>
	public AccountCollection Accounts { get; }

	/// <summary>The accounts and the sub-accounts of the binding accounts.</summary>
	public IEnumerable<IAccount> AllAccounts
	{
		get
		{
			foreach (var account in Accounts.ToList())
			{
				yield return account;
				if (account is IBindingAccount binding)
				{
					foreach (var sub in binding.Accounts.ToList())
						yield return sub;
				}
			}
		}
	}

	/// <summary>The accounts that keep items in folders, the local ones (local folders, archive, search folders) first.</summary>
	public IEnumerable<IAccountWithFolder> AccountsWithFolders => new IAccountWithFolder[] { FallbackMailAccount, ArchiveAccount, SearchFolderAccount }.Concat(AllAccounts.OfType<IAccountWithFolder>());

	/// <summary>The chat accounts that are accounts of their own (not parts of a mail account).</summary>
	public IEnumerable<IIMAccount> LocalIMAccounts => Accounts.OfType<IIMAccount>();

	public JsonConfigurationCollection<IAccountConfiguration> AccountConfigurations { get; }

	/// <summary>The names of the groups the accounts are sorted into.</summary>
	public List<string> AccountGroups { get; } = new List<string>();

	/// <summary>Whether the accounts may be online: the user wants it, the network is there and the licence allows it.</summary>
	public bool IsOnline => userOnline && systemOnline && !forcedOffline;

	public bool UserOnline
	{
		get => userOnline;
		set
		{
			if (userOnline == value)
				return;
			userOnline = value;
			UpdateOnlineState(OfflineReason.User);
		}
	}

	public bool SystemOnline => systemOnline;

	public bool ForcedOffline
	{
		get => forcedOffline;
		set
		{
			if (forcedOffline == value)
				return;
			forcedOffline = value;
			UpdateOnlineState(OfflineReason.ForcedOffline);
		}
	}

	public TimeSpan? CheckForNewMessagesFrequency
	{
		get => checkForNewMessagesFrequency;
		set
		{
			if (checkForNewMessagesFrequency == value)
				return;
			checkForNewMessagesFrequency = value;
			OnCheckForNewMessagesFrequencyChanged();
		}
	}

	/// <summary>Whether the sign-in exchanges are written to the protocol logs.</summary>
	public bool EnableAuthLog
	{
		get => settings.GetDynamicKeyBoolValue(EnableAuthLogSettingsKey, false);
		set => settings.SetDynamicKeyBoolValue(EnableAuthLogSettingsKey, value);
	}

	/// <summary>The local account, holding the local folders; it always exists.</summary>
	public MailAccount FallbackMailAccount => GetLocalAccount(ref fallbackMailAccount, LocalAccountUID, LocalAccountName);

	/// <summary>The local account that archived messages are moved to.</summary>
	public MailAccount ArchiveAccount => GetLocalAccount(ref archiveAccount, ArchiveAccountUID, ArchiveAccountName);

	/// <summary>The local account that keeps the user's saved search folders.</summary>
	public MailAccount SearchFolderAccount => GetLocalAccount(ref searchFolderAccount, SearchFolderAccountUID, SearchFolderAccountName);

	/// <summary>The contacts whose messages may load remote (unsafe) content; kept in a local account of the program's own.</summary>
	public Folder UnsafeContentWhitelistFolder => GetLocalAccount(ref systemAccount, SystemAccountUID, SystemAccountName).FolderCache.GetOrCreateFolder(UnsafeContentWhitelistFolderName, FolderType.Contact);

	/// <summary>The folders that gather one kind of folder, or of item, from all accounts (unified inbox, all contacts...).</summary>
	public GlobalFolderCollection GlobalFolders
	{
		get
		{
			lock (sync)
				return globalFolders ??= new GlobalFolderCollection(this);
		}
	}

	/// <summary>All contact folders of all accounts, as one.</summary>
	public Folder AllContactsFolder => GlobalFolders[ItemType.Contact];

	private MailAccount GetLocalAccount(ref MailAccount? account, string uid, string name)
	{
		lock (sync)
		{
			if (account == null)
			{
				var configuration = new MailAccountConfiguration(name, string.Empty, string.Empty, AuthenticationSource.None, CredentialsConfiguration.None, true, true)
				{
					ConfigurationUID = uid
				};
				account = new MailAccount(configuration, localDataStore, roamingDataStore, interactionController);
			}
			return account;
		}
	}

	/// <summary>The root of the local folders.</summary>
	public Folder LocalFolders => FallbackMailAccount.FolderCache.AccountFolder;

	/// <summary>The account that new messages are sent from unless another is chosen.</summary>
	public MailAccount DefaultLocalAccount
	{
		get
		{
			string uid = settings.GetDynamicKeyStringValue(DefaultAccountSettingsKey, string.Empty);
			var mailAccounts = Accounts.OfType<MailAccount>().ToList();
			return mailAccounts.FirstOrDefault(a => a.Configuration.ConfigurationUID == uid)
				?? mailAccounts.Where(a => a.CanSend).OrderBy(a => a.Configuration.Priority).FirstOrDefault()
				?? FallbackMailAccount;
		}
		set => settings.SetDynamicKeyStringValue(DefaultAccountSettingsKey, value?.Configuration.ConfigurationUID ?? string.Empty);
	}

	/// <summary>An account is about to go online or offline; handlers may refuse it.</summary>
	public event EventHandler<StateChangeEventArgs>? OnlineChanging;

	/// <summary>The accounts as a whole went online or offline.</summary>
	public event EventHandler<OnlineStatusEventArgs>? OnlineChanged;

	/// <summary>Sending and/or receiving started.</summary>
	public event EventHandler? SendingAndOrReceiving;

	/// <summary>An account sent messages.</summary>
	public event EventHandler<ItemWithAccountEventArgs<MailItemActionPair>>? SentMessages;

	/// <summary>Makes the collection the configurations are kept in.</summary>
	protected virtual JsonConfigurationCollection<IAccountConfiguration> CreateAccountConfigurationCollection(DataStore dataStore, IMasterPasswordManager mpm, IInteractionController ic, string tableName)
	{
		return new JsonConfigurationCollection<IAccountConfiguration>(dataStore, mpm, tableName, JsonContext);
	}

	/// <summary>Adds a configuration and returns the account made from it (null when it is disabled).</summary>
	public IAccount? Add(IAccountConfiguration configuration, string source)
	{
		logger?.Invoke("Adding account " + configuration.AccountName + " (" + source + ")");
		if (!string.IsNullOrEmpty(configuration.AccountGroup) && !AccountGroups.Contains(configuration.AccountGroup))
			AccountGroups.Add(configuration.AccountGroup);
		if (!AccountConfigurations.Contains(configuration))
			AccountConfigurations.Add(configuration);
		return Accounts.FirstOrDefault(a => a.Configuration == configuration);
	}

	/// <summary>The account (or sub-account) of a configuration id, or null.</summary>
	public IAccount? GetAccountById(string? id)
	{
		if (string.IsNullOrEmpty(id))
			return null;
		if (id == LocalAccountUID)
			return FallbackMailAccount;
		return AllAccounts.FirstOrDefault(a => a.Configuration.ConfigurationUID == id);
	}

	/// <summary>A folder of any account by its path (the account's name first) or its id.</summary>
	public Folder? GetFolder(string? pathOrId)
	{
		if (string.IsNullOrEmpty(pathOrId))
			return null;
		foreach (var account in AccountsWithFolders)
		{
			var cache = account.FolderCache;
			string rootPath = cache.AccountFolder.Path;
			if (pathOrId == rootPath)
				return cache.AccountFolder;
			var folder = pathOrId!.StartsWith(rootPath + cache.AccountFolder.Delimiter, StringComparison.Ordinal)
				? cache.GetFolder(pathOrId.Substring(rootPath.Length + 1))
				: long.TryParse(pathOrId, out _) ? cache.GetFolder(pathOrId) : null;
			if (folder != null)
				return folder;
		}
		return null;
	}

	/// <summary>One contact lookup of a batch: an address, and the display name to fall back on.</summary>
	public readonly record struct FindContactQuery(string Email, string? DisplayName);

	/// <summary>The contacts of all accounts that have the address.</summary>
	public IEnumerable<ContactItem> FindContactByEmail(string? address)
	{
		if (string.IsNullOrEmpty(address))
			return Enumerable.Empty<ContactItem>();
		return AllContacts().Where(c => c.Emails.Any(e => string.Equals(e.Email.Address, address, StringComparison.OrdinalIgnoreCase))).ToList();
	}

	/// <summary>The contacts that have the address, or whose name is the display name when none has it.</summary>
	public IEnumerable<ContactItem> FindContactByEmailAndDisplayName(string? address, string? displayName, bool linkedContacts = false, bool useMsExchange = false)
	{
		var byAddress = FindContactByEmail(address).ToList();
		if (byAddress.Count > 0 || string.IsNullOrEmpty(displayName))
			return byAddress;
		return AllContacts().Where(c => string.Equals(c.Caption, displayName, StringComparison.CurrentCultureIgnoreCase)).ToList();
	}

	/// <summary>
	/// The contacts for several lookups at once, read in one pass over the contacts: for each query,
	/// the contacts that have its address, or whose name is its display name when none has it.
	/// </summary>
	public Dictionary<FindContactQuery, ListCollectionView<ContactItem>> FindMultipleContactsByEmail(IEnumerable<FindContactQuery> queries)
	{
		var queryList = queries.Distinct().ToList();
		var byAddress = queryList.ToDictionary(q => q, _ => new List<ContactItem>());
		var byName = queryList.ToDictionary(q => q, _ => new List<ContactItem>());
		foreach (var contact in AllContacts())
		{
			foreach (var query in queryList)
			{
				if (!string.IsNullOrEmpty(query.Email) && contact.Emails.Any(e => string.Equals(e.Email.Address, query.Email, StringComparison.OrdinalIgnoreCase)))
					byAddress[query].Add(contact);
				else if (!string.IsNullOrEmpty(query.DisplayName) && string.Equals(contact.Caption, query.DisplayName, StringComparison.CurrentCultureIgnoreCase))
					byName[query].Add(contact);
			}
		}
		return queryList.ToDictionary(q => q, q => new ListCollectionView<ContactItem>(byAddress[q].Count > 0 ? byAddress[q] : byName[q]));
	}

	private IEnumerable<ContactItem> AllContacts()
	{
		foreach (var account in AccountsWithFolders.ToList())
		{
			foreach (var folder in account.FolderCache.Folders.Where(f => (f.Type & FolderType.Contact) != 0 && f.IsPhysical))
			{
				foreach (var contact in folder.ContactItems)
					yield return contact;
			}
		}
	}

	/// <summary>Whether any account is of the kind T (one that sets automatic replies, forwarding...).</summary>
	public bool IsSomeSpecialSettingAccount<T>() where T : class
	{
		return AllAccounts.OfType<T>().Any();
	}

	/// <summary>Brings the accounts online (when allowed) and watches the network; the task ends when they tried.</summary>
	public virtual Task InitializeOnlineMode()
	{
		initializedOnlineMode = true;
		return Task.Run(() => SetOnlineState(IsOnline, IsOnline ? OfflineReason.None : forcedOffline ? OfflineReason.ForcedOffline : systemOnline ? OfflineReason.User : OfflineReason.NetworkDown));
	}

	/// <summary>Takes every account online or offline.</summary>
	protected virtual void SetOnlineState(bool toOnline, OfflineReason offlineReason)
	{
		foreach (var account in Accounts.ToList())
		{
			if (toOnline)
			{
				if (account.Configuration.Enabled)
					account.GoOnline();
			}
			else
			{
				account.GoOffline(offlineReason);
			}
		}
		OnlineChanged?.Invoke(this, new OnlineStatusEventArgs(toOnline));
	}

	private void UpdateOnlineState(OfflineReason reason)
	{
		if (!initializedOnlineMode)
			return;
		bool online = IsOnline;
		Task.Run(() => SetOnlineState(online, online ? OfflineReason.None : reason));
	}

	/// <summary>Brings one account online (when the accounts may be online).</summary>
	public void SetAccountOnline(IAccount account)
	{
		if (IsOnline)
			Task.Run(account.GoOnline);
	}

	/// <summary>Records the account's authorization; an authenticated account goes online.</summary>
	public void SetAccountAuthorization(IAccount account, AuthorizationState state)
	{
		account.Configuration.OAuthRenewForced = state != AuthorizationState.Authenticated;
		if (state == AuthorizationState.Authenticated)
		{
			HideErrors(account, typeof(MailClient.Protocols.AuthorizationRequiredException));
			SetAccountOnline(account);
		}
	}

	/// <summary>Notes when the user was last told that the configuration's OAuth grant failed (null: not told).</summary>
	public void SetOAuthNotified(IAccountConfiguration configuration, DateTime? time)
	{
		lock (oAuthNotifications)
		{
			if (time == null)
				oAuthNotifications.Remove(configuration);
			else
				oAuthNotifications[configuration] = time;
		}
	}

	/// <summary>When the user was last told that the configuration's OAuth grant failed, or null.</summary>
	public DateTime? GetOAuthNotified(IAccountConfiguration configuration)
	{
		lock (oAuthNotifications)
			return oAuthNotifications.TryGetValue(configuration, out var time) ? time : null;
	}

	/// <summary>
	/// Asks the user to authorize the configuration's account again; true when the account's
	/// provider is known (the account then goes online and the errors of the context go away).
	/// </summary>
	public bool OpenOAuth(IAccountConfiguration configuration, Type errorContext)
	{
		if (configuration is not IAccountConfigurationWithOAuth oauth || string.IsNullOrEmpty(oauth.ProviderName) || !interactionController.IsKnownOAuthProvider(oauth.ProviderName))
			return false;
		configuration.OAuthRenewForced = true;
		SetOAuthNotified(configuration, null);
		var account = GetAccountById(configuration.ConfigurationUID);
		if (account != null)
		{
			HideErrors(account, errorContext);
			account.GoOffline(OfflineReason.Change);
			SetAccountOnline(account);
		}
		return true;
	}

	public void Send(IAccount account) => StartSynchronization(new[] { account }, true, false, false);

	public void Receive(IAccount account) => StartSynchronization(new[] { account }, false, true, false);

	public void SendAndReceive(IAccount account) => StartSynchronization(new[] { account }, true, true, false);

	public void SendAll(bool automatic = false) => StartSynchronization(GlobalAccounts(false), true, false, automatic);

	public void ReceiveAll(bool automatic = false, bool onlyMailAccounts = false) => StartSynchronization(GlobalAccounts(onlyMailAccounts), false, true, automatic);

	public void SendAndReceiveAll(bool onlyMailAccounts = false) => StartSynchronization(GlobalAccounts(onlyMailAccounts), true, true, false);

	private IEnumerable<IAccount> GlobalAccounts(bool onlyMailAccounts)
	{
		return Accounts.Where(a => a.Configuration.Enabled
			&& (a is not MailAccount mail || mail.MailConfiguration.IncludeInGlobalOperations)
			&& (!onlyMailAccounts || a is MailAccount)).ToList();
	}

	private void StartSynchronization(IEnumerable<IAccount> accounts, bool send, bool receive, bool automatic)
	{
		if (!IsOnline)
			return;
		SendingAndOrReceiving?.Invoke(this, EventArgs.Empty);
		foreach (var account in accounts)
			account.Synchronize(send, receive, automatic);
	}

	/// <summary>Tells the listeners that an account sent messages.</summary>
	public void OnSentMessages(IAccount account, IReadOnlyList<MailItemActionPair> messages)
	{
		SentMessages?.Invoke(this, new ItemWithAccountEventArgs<MailItemActionPair>(account, messages));
	}

	protected virtual void OnCheckForNewMessagesFrequencyChanged()
	{
	}

	protected virtual void Accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IAccount> e)
	{
		if (e.NewItems == null || !initializedOnlineMode || !IsOnline)
			return;
		foreach (var account in e.NewItems)
		{
			if (account.Configuration.Enabled)
				Task.Run(account.GoOnline);
		}
	}

	/// <summary>Puts the picture of an account into its configuration (null: back to the default picture).</summary>
	protected virtual void UpdateAvatarInConfiguration(IAccountConfigurationWithAvatar config, byte[] avatar)
	{
		config.Avatar = avatar;
		config.AvatarType = avatar == null ? null : 1;
	}

	/// <summary>Sets the picture of an account.</summary>
	public void SetAccountAvatar(IAccount account, byte[] avatar)
	{
		if (account.Configuration is IAccountConfigurationWithAvatar config)
			UpdateAvatarInConfiguration(config, avatar);
	}

	/// <summary>Forgets the errors shown for an account (of one type only when given).</summary>
	protected virtual void HideErrors(IAccount account, Type errorType = null)
	{
	}

	private void Accounts_OnlineChanging(object? sender, StateChangeEventArgs e)
	{
		if (e.ToOnline && !IsOnline)
			e.AllowChange = false;
		OnlineChanging?.Invoke(this, e);
		if (e.ToOnline && e.AllowChange)
			HideErrors(e.Account);
	}

	private void CreateAccount(IAccountConfiguration configuration)
	{
		if (Accounts.Any(a => a.Configuration == configuration))
			return;
		IAccount account;
		try
		{
			account = configuration.CreateAccount(localDataStore, roamingDataStore, null, interactionController);
		}
		catch (Exception ex)
		{
			logger?.Invoke("Creating account " + configuration.AccountName + " failed: " + ex);
			interactionController.ReportSilentError(ex);
			return;
		}
		if (account is IBindingAccount binding)
		{
			binding.Accounts.OnlineChanging += Accounts_OnlineChanging;
		}
		Accounts.Add(account);
	}

	private void RemoveAccount(IAccountConfiguration configuration)
	{
		var account = Accounts.FirstOrDefault(a => a.Configuration == configuration);
		if (account == null)
			return;
		if (account is IBindingAccount binding)
			binding.Accounts.OnlineChanging -= Accounts_OnlineChanging;
		Accounts.Remove(account);
		account.Dispose();
	}

	private void AccountConfigurations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccountConfiguration> e)
	{
		if (e.OldItems != null)
		{
			foreach (var configuration in e.OldItems)
			{
				configuration.PropertyChanged -= Configuration_PropertyChanged;
				RemoveAccount(configuration);
			}
		}
		if (e.NewItems != null)
		{
			foreach (var configuration in e.NewItems)
			{
				configuration.PropertyChanged += Configuration_PropertyChanged;
				if (configuration.Enabled)
					CreateAccount(configuration);
			}
		}
	}

	private void Configuration_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName != nameof(IAccountConfiguration.Enabled) || sender is not IAccountConfiguration configuration)
			return;
		if (configuration.Enabled)
			CreateAccount(configuration);
		else
			RemoveAccount(configuration);
	}

	private void NetworkChange_NetworkAvailabilityChanged(object? sender, NetworkAvailabilityEventArgs e)
	{
		bool available = e.IsAvailable || DontGoOfflineWhenNetworkDown;
		if (systemOnline == available)
			return;
		systemOnline = available;
		UpdateOnlineState(OfflineReason.NetworkDown);
	}

	public virtual void Dispose()
	{
		if (disposed)
			return;
		disposed = true;
		NetworkChange.NetworkAvailabilityChanged -= NetworkChange_NetworkAvailabilityChanged;
		foreach (var account in Accounts.ToList())
			account.Dispose();
		globalFolders?.Dispose();
		fallbackMailAccount?.Dispose();
		archiveAccount?.Dispose();
		searchFolderAccount?.Dispose();
		systemAccount?.Dispose();
	}

	private MailClient.Categories.CategoryManager? categoryManager;

	/// <summary>
	/// The categories of the accounts, kept in the configuration store's Categories table (name,
	/// display name, colour, shortcut, item types and the id of the account, empty for all accounts).
	/// </summary>
	public MailClient.Categories.CategoryManager CategoryManager => categoryManager ??= new MailClient.Categories.CategoryManager(LoadCategories);

	private IEnumerable<MailClient.Categories.CategoryItem> LoadCategories()
	{
		var categories = new List<MailClient.Categories.CategoryItem>();
		using var connection = roamingDataStore.OpenConnection();
		DataStore.Execute(connection, "CREATE TABLE IF NOT EXISTS Categories (name TEXT PRIMARY KEY, displayName TEXT, color INTEGER, shortcut INTEGER NOT NULL DEFAULT 0, parentTypes INTEGER NOT NULL DEFAULT 0, account TEXT NOT NULL DEFAULT '')");
		using var command = DataStore.CreateCommand(connection, "SELECT name, displayName, color, shortcut, parentTypes, account FROM Categories");
		using var reader = command.ExecuteReader();
		while (reader.Read())
		{
			string accountId = reader.GetString(5);
			IAccount? account = accountId.Length == 0 ? null : AllAccounts.FirstOrDefault(a => a.Configuration.ConfigurationUID == accountId);
			categories.Add(new MailClient.Categories.CategoryItem(
				reader.GetString(0),
				reader.IsDBNull(1) ? null : reader.GetString(1),
				reader.IsDBNull(2) ? null : reader.GetInt32(2),
				reader.GetInt32(3),
				(ItemType)reader.GetInt64(4),
				account));
		}
		return categories;
	}

	/// <summary>Writes the stores' write-ahead logs into their files (before the program closes).</summary>
	public void CheckpointRepositories()
	{
		foreach (DataStore store in new[] { localDataStore, roamingDataStore }.Distinct())
		{
			using var connection = store.OpenConnection();
			DataStore.Execute(connection, "PRAGMA wal_checkpoint(TRUNCATE);");
		}
	}
}
