using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.UI.Attachments;

namespace MailClient.Interop.AttachmentIndexer;

/// <summary>What the attachment indexer needs of an item's account.</summary>
public static class CommonOperations
{
	/// <summary>
	/// The server host the item's attachments are kept on (the host of the first attachment stored by reference;
	/// empty when none is) and the sign-in of the item's account (null for an item of no account).
	/// </summary>
	public static void GetCredentials(IAttachmentsItem item, out string host, out Credentials credentials)
	{
		host = item.Attachments.Select(a => a.ReferenceUri).FirstOrDefault(u => u is { IsAbsoluteUri: true })?.Host ?? string.Empty;
		credentials = (item as StoredItem)?.Account?.Configuration is AccountConfiguration configuration
			? new Credentials(configuration, Program.InteractionController)
			: null!;
	}
}
