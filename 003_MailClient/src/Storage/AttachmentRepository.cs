using MailClient.Accounts;
using MailClient.IM;
using MailClient.Storage.Application;
using MailClient.Storage.Application.IM;

namespace MailClient.Storage;

/// <summary>The attachments of the chat messages an account keeps, found by their key.</summary>
public class AttachmentRepository
{
	private readonly IAccountWithFolder account;

	public AttachmentRepository(IAccountWithFolder account)
	{
		this.account = account;
	}

	/// <summary>The stored attachment with the given key (with the message that holds it), or null.</summary>
	public IAttachmentRepositoryItem? FindByOid(ulong attachmentOid)
	{
		foreach (var folder in account.FolderCache.Folders.Where(f => f.IsPhysical && (f.Type & FolderType.Chat) != 0))
		{
			foreach (var message in folder.IMItems)
			{
				if (message.Attachments.Any(a => (ulong)a.Oid == attachmentOid))
					return new AttachmentRepositoryItem(attachmentOid, message.Oid);
			}
		}
		return null;
	}

	/// <summary>An attachment found in the store: its key and that of its message.</summary>
	private sealed class AttachmentRepositoryItem : IAttachmentRepositoryItem
	{
		public AttachmentRepositoryItem(ulong oid, ulong attachmentsItemOid)
		{
			Oid = oid;
			AttachmentsItemOid = attachmentsItemOid;
		}

		public ulong Oid { get; }

		public ulong AttachmentsItemOid { get; }
	}
}
