using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.Storage;

/// <summary>The stores of an account's items: its folders in the data store.</summary>
public class ItemRepositories
{
	private readonly IAccountWithFolder account;

	public ItemRepositories(IAccountWithFolder account)
	{
		this.account = account;
	}

	/// <summary>
	/// Forgets the items with times (mails, events, tasks) that the account's folders keep in memory,
	/// so that they are read again in the local time now in force (after a change of time or zone).
	/// </summary>
	public void InvalidateLocalTimeCache()
	{
		foreach (Folder folder in account.FolderCache.Folders)
		{
			folder.MailItems.Unload();
			folder.EventItems.Unload();
			folder.TaskItems.Unload();
		}
	}
}
