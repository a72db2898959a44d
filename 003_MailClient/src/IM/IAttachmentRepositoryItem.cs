namespace MailClient.IM;

/// <summary>A stored attachment of a chat message.</summary>
public interface IAttachmentRepositoryItem
{
	/// <summary>The key of the chat message the attachment belongs to.</summary>
	ulong AttachmentsItemOid { get; }
}
