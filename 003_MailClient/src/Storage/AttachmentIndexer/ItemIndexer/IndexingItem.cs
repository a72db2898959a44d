namespace MailClient.Storage.AttachmentIndexer.ItemIndexer;

/// <summary>
/// The attachment being indexed: the item it belongs to and its file name. Its text form is the indexer's resume position.
/// </summary>
public class IndexingItem
{
	public IndexingItem(ulong itemOid, int attachmentIndex, string fileName)
	{
		ItemOid = itemOid;
		AttachmentIndex = attachmentIndex;
		FileName = fileName;
	}

	public ulong ItemOid { get; }

	public int AttachmentIndex { get; }

	public string FileName { get; }

	public override string ToString() => $"{ItemOid}:{AttachmentIndex}";
}
