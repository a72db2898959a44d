using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms.Block;

/// <summary>
/// Where a stored message is kept: the account's store (its connection string), the folder and
/// the message's GUID. <see cref="FindMail"/> looks the message up again, e.g. from a background
/// operation that must read its body.
/// </summary>
public sealed class MailBlock
{
	public MailBlock(string connectionString, long folderId, Guid mailGuid)
	{
		ConnectionString = connectionString ?? string.Empty;
		FolderId = folderId;
		MailGuid = mailGuid;
	}

	/// <summary>The store of the account that keeps the message.</summary>
	public string ConnectionString { get; }

	/// <summary>The folder that holds the message.</summary>
	public long FolderId { get; }

	/// <summary>The message.</summary>
	public Guid MailGuid { get; }

	/// <summary>The stored message, or null when its account, folder or the message itself is gone.</summary>
	public MailItem FindMail()
	{
		Folder folder = FindFolder();
		if (folder == null || MailGuid == Guid.Empty)
			return null;
		return folder.MailItems.FirstOrDefault(m => m.Guid == MailGuid);
	}

	/// <summary>The folder of the message, or null when its account or the folder is gone.</summary>
	public Folder FindFolder()
	{
		foreach (IAccountWithFolder account in Program.AccountManager.AccountsWithFolders)
		{
			if (!string.Equals(account.ConnectionString, ConnectionString, StringComparison.OrdinalIgnoreCase))
				continue;
			foreach (Folder root in account.GetHomeSet(FolderType.Mail))
			{
				Folder found = FindFolder(root);
				if (found != null)
					return found;
			}
		}
		return null;
	}

	private Folder FindFolder(Folder folder)
	{
		if (folder.Id == FolderId)
			return folder;
		foreach (Folder subfolder in folder.Subfolders)
		{
			Folder found = FindFolder(subfolder);
			if (found != null)
				return found;
		}
		return null;
	}

	public override string ToString() => ConnectionString + "/" + FolderId + "/" + MailGuid;
}
