using MailClient.UI.Attachments;

namespace MailClient.Attachments;

/// <summary>An attachment of an item other than a message (an event, task, contact, chat message, ...).</summary>
public interface IAttachment
{
	AttachmentType AttachmentType { get; }

	/// <summary>The id of the stored attachment; 0 when it is not stored yet.</summary>
	long Oid { get; }

	string Filename { get; }

	string Description { get; }

	/// <summary>The media type of the content.</summary>
	string ContentType { get; }

	/// <summary>The Content-ID the item's HTML refers to it by; null when none.</summary>
	string? ContentId { get; }

	long Size { get; }

	/// <summary>Where a linked (not held) attachment is; null for a file.</summary>
	Uri? ReferenceUri { get; }

	/// <summary>A new stream over the content.</summary>
	Stream ContentStream { get; }

	/// <summary>The item the attachment belongs to; null while it is being added.</summary>
	IAttachmentsItem? ParentItem { get; }
}
