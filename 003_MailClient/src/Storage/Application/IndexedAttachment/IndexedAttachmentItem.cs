using Newtonsoft.Json;

namespace MailClient.Storage.Application.IndexedAttachment;

/// <summary>
/// An attachment found in a stored item, kept in the attachment index with the item it came from.
/// </summary>
public class IndexedAttachmentItem : StoredItem
{
	[JsonProperty]
	public string FileName { get; set; } = string.Empty;

	[JsonProperty]
	public ItemType ParentItemType { get; set; }

	[JsonProperty]
	public ulong ParentItemOid { get; set; }

	/// <summary>The date of the item the attachment came from (UTC).</summary>
	[JsonProperty]
	public DateTime ParentItemDate { get; set; }

	/// <summary>The text extracted from the attachment; null when none could be.</summary>
	[JsonProperty]
	public string? Text { get; set; }

	/// <summary>The thumbnail of an image attachment (JPEG or PNG); null for other attachments.</summary>
	[JsonProperty]
	public byte[]? Thumbnail { get; set; }
}
