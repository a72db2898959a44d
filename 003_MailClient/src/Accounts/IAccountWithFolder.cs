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

	/// <summary>Where the account's items are kept: the data store and the account's folder in it.</summary>
	string ConnectionString { get; }

	/// <summary>Whether the account has (or can make) a folder for the part.</summary>
	bool CanHaveSpecialFolder(SpecialFolderType type);

	/// <summary>The folders that hold items of the kind, the special one of the kind first.</summary>
	IEnumerable<Folder> GetHomeSet(FolderType type);

	/// <summary>Whether the account is set up to do anything.</summary>
	bool IsSet();

	/// <summary>The stores of the account's items.</summary>
	MailClient.Storage.ItemRepositories ItemRepositories { get; }
}
