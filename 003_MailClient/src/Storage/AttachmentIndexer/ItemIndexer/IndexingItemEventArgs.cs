namespace MailClient.Storage.AttachmentIndexer.ItemIndexer;

/// <summary>The attachment the indexer is about to look at.</summary>
public class IndexingItemEventArgs : EventArgs
{
	public IndexingItemEventArgs(IndexingItem item)
	{
		Item = item;
	}

	public IndexingItem Item { get; }
}
