using System.Net;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Application.IndexedAttachment;
using MailClient.Storage.AttachmentIndexer;
using MailClient.Storage.AttachmentIndexer.ItemIndexer;
using MailClient.Streams;
using MailClient.UI.Attachments;

namespace MailClient.Interop.AttachmentIndexer;

/// <summary>
/// Goes once over the attachments of the accounts' events and tasks on a worker thread and keeps, in each account's
/// attachment index folder, one entry per attachment with its extracted text and (for images) a thumbnail. The walk
/// starts after the stored resume position unless everything is to be indexed again. Attachments kept on a server
/// (by reference) are fetched with the item's sign-in and the indexer's user agent.
/// </summary>
public abstract class BaseAttachmentIndexer
{
	private readonly AccountManager accountManager;
	private readonly IItemIndexer itemIndexer;
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	private readonly System.Threading.Tasks.Task worker;
	private string resumeAfter;
	private readonly bool reindex;

	protected BaseAttachmentIndexer(AccountManager accountManager, IItemIndexer itemIndexer, IExternalItemIndexerClient? externalItemIndexerClient, MailClient.Settings.Settings settings, string lastIndexedItem, bool reindex)
	{
		this.accountManager = accountManager;
		this.itemIndexer = itemIndexer;
		ExternalItemIndexerClient = externalItemIndexerClient;
		Settings = settings;
		this.reindex = reindex;
		resumeAfter = reindex ? string.Empty : lastIndexedItem ?? string.Empty;
		worker = System.Threading.Tasks.Task.Run(() => Run(cancellation.Token));
	}

	/// <summary>The indexer running in its own process, if any.</summary>
	protected IExternalItemIndexerClient? ExternalItemIndexerClient { get; }

	protected MailClient.Settings.Settings Settings { get; }

	/// <summary>The user agent sent when an attachment is fetched from a server.</summary>
	protected abstract string UserAgent { get; }

	/// <summary>Keeps the resume position (the text form of the attachment reached).</summary>
	protected abstract void StoreIndexingItem(string storeString);

	/// <summary>The thumbnail of an image attachment.</summary>
	protected abstract ScatteredMemoryStream ConvertImageThumbnailStream(string fileName, Stream input);

	/// <summary>The server host and sign-in for the attachments of an item.</summary>
	protected abstract void GetCredentials(IAttachmentsItem item, out string host, out Credentials credentials);

	/// <summary>Stops the walk and waits until the attachment being indexed is done.</summary>
	protected void UninitializeInternal()
	{
		cancellation.Cancel();
		try
		{
			worker.Wait();
		}
		catch (AggregateException)
		{
			// the walk ended with an error or was cancelled
		}
		cancellation.Dispose();
	}

	private void Run(CancellationToken cancellationToken)
	{
		foreach (var account in accountManager.AccountsWithFolders.ToList())
		{
			var indexFolder = account.GetHomeSet(FolderType.IndexedAttachment).FirstOrDefault();
			if (indexFolder == null)
				continue;
			var index = indexFolder.GetItems<IndexedAttachmentItem>();
			var items = account.GetHomeSet(FolderType.Calendar).SelectMany(f => f.EventItems.Cast<StoredItem>())
				.Concat(account.GetHomeSet(FolderType.Task).SelectMany(f => f.TaskItems.Cast<StoredItem>()))
				.ToList();
			foreach (var item in items)
			{
				cancellationToken.ThrowIfCancellationRequested();
				if (item is IAttachmentsItem attachmentsItem)
					IndexItem(item, attachmentsItem, index, cancellationToken);
			}
		}
	}

	private void IndexItem(StoredItem item, IAttachmentsItem attachmentsItem, FolderItems<IndexedAttachmentItem> index, CancellationToken cancellationToken)
	{
		var attachments = attachmentsItem.Attachments.ToList();
		for (int i = 0; i < attachments.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var attachment = attachments[i];
			var indexingItem = new IndexingItem(item.Oid, i, attachment.Filename);
			var position = indexingItem.ToString();
			if (resumeAfter.Length > 0)
			{
				// Everything up to the stored position was indexed before.
				if (position == resumeAfter)
					resumeAfter = string.Empty;
				continue;
			}

			var existing = index.FirstOrDefault(e => e.ParentItemOid == item.Oid && e.FileName == attachment.Filename);
			if (existing != null && !reindex)
				continue;

			try
			{
				var entry = existing ?? new IndexedAttachmentItem();
				entry.BeginUpdate();
				entry.FileName = attachment.Filename;
				entry.ParentItemType = item is Storage.Application.Event.EventItem ? ItemType.Event : ItemType.Task;
				entry.ParentItemOid = item.Oid;
				entry.ParentItemDate = item.Updated;
				entry.Text = itemIndexer.ExtractText(Path.GetExtension(attachment.Filename), () => OpenContent(attachmentsItem, attachment), indexingItem);
				if (attachment.ContentType.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
				{
					using var content = OpenContent(attachmentsItem, attachment);
					using var thumbnail = ConvertImageThumbnailStream(attachment.Filename, content);
					entry.Thumbnail = thumbnail.ToArray();
				}
				entry.EndUpdate();
				if (existing == null)
					index.Add(entry, cancellationToken);
			}
			catch (Exception e) when (e is not OperationCanceledException)
			{
				// the attachment cannot be read; it is tried again on the next full indexing
			}
			StoreIndexingItem(position);
		}
	}

	/// <summary>The attachment's content: stored with the item, or fetched from the server it refers to.</summary>
	private Stream OpenContent(IAttachmentsItem item, IAttachment attachment)
	{
		if (attachment.ReferenceUri is not { IsAbsoluteUri: true } uri || uri.IsFile)
			return attachment.ContentStream;

		GetCredentials(item, out var host, out var credentials);
		using var client = new WebClient();
		client.Headers[HttpRequestHeader.UserAgent] = UserAgent;
		if (credentials != null && string.Equals(uri.Host, host, StringComparison.OrdinalIgnoreCase))
			client.Credentials = new NetworkCredential(credentials.UserName, credentials.Password);
		return new MemoryStream(client.DownloadData(uri));
	}
}
