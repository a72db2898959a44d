/*
 * Resolves target folders through the folder cache of the account itself or of the account it is
 * bound to. Each queue call wraps the folder in a new ImportQueue.
 */
using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.Import;

/// <summary>Imports into an account's folders: source folders by their path, parts (inbox, sent...) into the account's folder for that part.</summary>
public class ImportTargetAccount : IImportTarget
{
	public ImportTargetAccount(IAccount account)
	{
		Account = account;
	}

	public IAccount Account { get; }

	/// <summary>
	/// An account that keeps no folders, and is not bound to one that does, makes every call throw.
	/// </summary>
	private IAccountWithFolder FolderAccount => Account as IAccountWithFolder
		?? (Account as IBindableAccount)?.BindingAccount as IAccountWithFolder
		?? throw new InvalidOperationException(Account.Configuration.AccountName + " keeps no folders.");

	public Folder GetTargetFolder(FolderType type, params string[] sourcePath)
	{
		var cache = FolderAccount.FolderCache;
		if (sourcePath.Length == 0)
			return cache.AccountFolder;
		// Slashes inside a name become underscores so each source folder stays one level: ["A/B",
		// "C"] gives "A_B/C".
		return cache.GetOrCreateFolder(string.Join("/", sourcePath.Select(p => p.Replace('/', '_'))), type);
	}

	public Folder GetTargetFolder(SpecialFolderType specialFolderType)
	{
		var account = FolderAccount;
		// A missing special folder is made under the name of its part, typed as an inbox only for
		// Inbox.
		return account.GetSpecialFolder(specialFolderType)
			?? account.FolderCache.GetOrCreateFolder(specialFolderType.ToString(), specialFolderType == SpecialFolderType.Inbox ? FolderType.Inbox : FolderType.Mail, specialFolderType);
	}

	public ImportQueue GetImportQueue(FolderType type, params string[] sourcePath) => new ImportQueue(GetTargetFolder(type, sourcePath));

	public ImportQueue GetImportQueue(SpecialFolderType specialFolderType) => new ImportQueue(GetTargetFolder(specialFolderType));
}
