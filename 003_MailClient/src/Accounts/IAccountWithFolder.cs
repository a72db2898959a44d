using MailClient.Storage.Application;

namespace MailClient.Accounts;

/// <summary>An account that keeps its items in folders of the local store.</summary>
public interface IAccountWithFolder : IAccount
{
	event SpecialFolderPathChangedEventHandler SpecialFolderPathChanged;

	/// <summary>The account's folders.</summary>
	FolderCache FolderCache { get; }

	/// <summary>The folder that plays the given part (inbox, sent, trash...), or null.</summary>
	Folder? GetSpecialFolder(SpecialFolderType type, bool savedOnly = false);

	/// <summary>Where the account's items are kept, relative to the data store.</summary>
	string GetAccountRepositoryPath();
}
