using MailClient.Storage.AttachmentIndexer.ItemIndexer;

namespace MailClient.Storage.AttachmentIndexer;

/// <summary>
/// Extracts the text of attachments for the attachment index.
/// </summary>
public interface IItemIndexer
{
	/// <summary>The text of a file of the given extension (read from the stream that the function opens), or null.</summary>
	string ExtractText(string extension, Func<Stream> stream, IndexingItem indexingItem);
}
