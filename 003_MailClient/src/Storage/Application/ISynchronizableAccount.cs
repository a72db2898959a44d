using MailClient.Accounts;
using MailClient.Storage.Synchronization;

namespace MailClient.Storage.Application;

/// <summary>
/// Tells that the folder an account uses for a special purpose moved.
/// </summary>
public delegate void SpecialFolderPathChangedEventHandler(IAccountWithFolder account, SpecialFolderType type, string oldPath, string newPath);

/// <summary>
/// An account whose folders are synchronized with a server.
/// </summary>
public interface ISynchronizableAccount
{
	/// <summary>The kinds of items the account holds.</summary>
	AccountType AccountType { get; }

	event SpecialFolderPathChangedEventHandler SpecialFolderPathChanged;

	/// <summary>Starts synchronizing the account's folders.</summary>
	void Synchronize(SynchronizationPriority priority);

	/// <summary>The account's folders as last synchronized.</summary>
	FolderCache FolderCache { get; }
}
