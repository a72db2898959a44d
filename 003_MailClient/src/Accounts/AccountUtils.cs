using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Protocols.Imap;
using MailClient.Storage.Application;

namespace MailClient.Accounts;

/// <summary>Helpers over accounts: finding the mail account of an item, names, binding accounts.</summary>
public static class AccountUtils
{
	/// <summary>Filters for choosing a mail account.</summary>
	public static class AccountFilter
	{
		/// <summary>Accounts that can send.</summary>
		public static readonly Func<MailAccount, bool> CanSendFilter = account => account.CanSend;
	}

	/// <summary>The account itself when it is a T, else its binding account when that is a T, else null.</summary>
	public static T? GetBindingAccount<T>(this IAccount? account) where T : class
	{
		if (account is T direct)
			return direct;
		if (account is IBindableAccount bindable)
			return bindable.BindingAccount as T;
		return null;
	}

	/// <summary>The account at the top: the binding account of a sub-account, else the account itself.</summary>
	public static IAccount GetRootAccount(this IAccount account)
	{
		return account is IBindableAccount { BindingAccount: { } binding } ? binding : account;
	}

	/// <summary>Whether the account keeps the descriptions of its items of the kind as HTML.</summary>
	public static bool AccountSupportsHtml(this IAccount? account, AccountManager accountManager, ItemType itemType)
	{
		if (account == null)
			return true;
		var root = account.GetRootAccount();
		return root is MailAccount || root == accountManager.FallbackMailAccount || !root.AccountType.HasFlag(AccountType.Caldav);
	}

	/// <summary>The name of the account that the item belongs to (empty for none).</summary>
	public static string GetAccountName(StoredItem? item)
	{
		return (item?.Account as IAccount)?.GetRootAccount().Configuration.AccountName ?? string.Empty;
	}

	public static string GetAccountName<TItem, TRepositoryItem>(TItem item) where TItem : StoredItem
	{
		return GetAccountName((StoredItem)item);
	}

	/// <summary>The name of a configuration for showing: its own, or the kind of account when it has none.</summary>
	public static string GetLocalizedAccountName(this IAccountConfiguration configuration)
	{
		return string.IsNullOrEmpty(configuration.AccountName) ? DesktopAccountUtils.AccountTypeToString(configuration.AccountType) : configuration.AccountName;
	}

	/// <summary>The mail account that the item belongs to, or null.</summary>
	public static MailAccount? GetMailAccount<T>(T? item) where T : class
	{
		return ((item as StoredItem)?.Account as IAccount).GetBindingAccount<MailAccount>();
	}

	/// <summary>The first mail account (by priority) passing the filter that owns one of the addresses.</summary>
	public static MailAccount? GetMailAccountByAddress(AccountManager accountManager, IEnumerable<MailAddress?> addresses, Func<MailAccount, bool> filter)
	{
		var wanted = addresses.Where(a => a != null).Select(a => a!.Address).ToList();
		return accountManager.Accounts.OfType<MailAccount>()
			.Where(filter)
			.OrderBy(a => a.Configuration.Priority)
			.FirstOrDefault(a => a.MailAddresses.Any(m => wanted.Contains(m.Address, StringComparer.OrdinalIgnoreCase)));
	}

	/// <summary>The folder, or (when it cannot hold items of the kind) a folder of its account that can.</summary>
	public static Folder GetSubstituteFolder(Folder folder, FolderType type)
	{
		return folder.GetSubstituteFolder(type);
	}

	/// <summary>Whether the account can be the default for sending.</summary>
	public static bool CanBeSetDefault(MailAccount account) => account.CanSend;

	/// <summary>Whether the account is a Google (Gmail) one.</summary>
	public static bool IsGoogle(this MailAccount? account)
	{
		if (account == null)
			return false;
		if (account.MailConfiguration.ProviderName.IndexOf("google", StringComparison.OrdinalIgnoreCase) >= 0)
			return true;
		return account.Accounts.OfType<ImapAccount>().Any(a => a.IMAPConfiguration.ServerType == ImapServerType.Gmail);
	}

	/// <summary>Brings an account that went offline through an error back online; true when it is online.</summary>
	public static bool RestoreBrokenConnection(IAccount account)
	{
		if (!account.IsOnline && account is SynchronizableAccount { LastError: not null })
			account.GoOnline();
		return account.IsOnline;
	}
}
