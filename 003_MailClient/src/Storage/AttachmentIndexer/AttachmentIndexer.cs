/*
 * Creates and tears down a single static attachment indexer for this platform. It builds an item
 * indexer, gives the base class no external indexer client, and saves the last indexed item in
 * registry settings so indexing can resume from there. Image thumbnails are resized to 256x256,
 * and saved as JPEG for .jpg or .jpeg names and as PNG otherwise. Credentials for attachment items
 * are looked up by the shared interop operations.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MailClient;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Accounts;
using MailClient.Interop.AttachmentIndexer;
using MailClient.Streams;
using MailClient.UI;
using MailClient.UI.Attachments;
using MailClient.Utils;

namespace MailClient.Storage.AttachmentIndexer
{
	public class AttachmentIndexer : BaseAttachmentIndexer
	{
		private static AttachmentIndexer instance;

		private const string LastIndexedItemRegistryKey = "LastIndexedItem";

		private const string DisableExternalIndexerRegistryKey = "DisableExternalIndexer";

		private readonly Size thumbnailSize = new Size(256, 256);

		protected override string UserAgent { get; } = BrandingUtils.UserAgent;

		/// <summary>
		/// The base receives the saved last indexed item, or an empty string when none is stored.
		/// </summary>
		private AttachmentIndexer(AccountManager accountManager, ExternalItemIndexerClientConfig externalItemIndexerClientConfig, bool reindex = false)
		: base(accountManager, CreateItemIndexer(), CreateExternalItemIndexerClient(externalItemIndexerClientConfig), Program.Settings, RegistrySettings.GetValue(LastIndexedItemRegistryKey, string.Empty), reindex)
		{
		}

		public static void Initialize(AccountManager accountManager, ExternalItemIndexerClientConfig externalItemIndexerClientConfig, bool reindex = false)
		{
			instance = new AttachmentIndexer(accountManager, externalItemIndexerClientConfig, reindex);
		}

		public static void Uninitialize()
		{
			var i = instance;
			// The static reference is cleared before shutdown, so it no longer points at the
			// instance while it uninitializes.
			instance = null;
			i?.UninitializeInternal();
		}

		private static IItemIndexer CreateItemIndexer()
		{
			var itemIndexer = new ItemIndexer.ItemIndexer();
			// Each item is recorded as the last indexed item as it reaches the filter, before
			// filtering decides anything.
			itemIndexer.BeforeFilter += (_, ea) => DoStoreIndexingItem(ea.Item.ToString());
			return itemIndexer;
		}

		private static IExternalItemIndexerClient CreateExternalItemIndexerClient(ExternalItemIndexerClientConfig config)
		{
			// No external indexer client is created; the base class receives null.
			return null;
		}

		private static void DoStoreIndexingItem(string storeString)
		{
			RegistrySettings.SetValue(LastIndexedItemRegistryKey, storeString);
		}

		protected override void StoreIndexingItem(string storeString)
		{
			DoStoreIndexingItem(storeString);
		}

		protected override ScatteredMemoryStream ConvertImageThumbnailStream(string fileName, Stream input)
		{
			var extension = Path.GetExtension(fileName);

			using (var image = CommonPaintUtils.TryResizeStreamImage(input, thumbnailSize))
			{
				// The extension check is case-sensitive: ".JPG" yields PNG.
				return CommonPaintUtils.SaveImage(image, extension == ".jpg" || extension == ".jpeg" ? ImageFormat.Jpeg : ImageFormat.Png, 70);
			}
		}

		protected override void GetCredentials(IAttachmentsItem item, out string host, out Credentials credentials)
		{
			MailClient.Interop.AttachmentIndexer.CommonOperations.GetCredentials(item, out host, out credentials);
		}
	}
}
