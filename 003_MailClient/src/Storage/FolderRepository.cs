using MailClient.Accounts;

namespace MailClient.Storage;

/// <summary>The folders an account keeps in the data store.</summary>
public class FolderRepository
{
	private readonly IAccountWithFolder account;

	public FolderRepository(IAccountWithFolder account)
	{
		this.account = account;
	}

	/// <summary>The number of the account's folders (below its root).</summary>
	public int GetCount() => account.FolderCache.Folders.Count;
}
