using MailClient.Storage.Query;

namespace MailClient.Storage.Application.Conversation;

/// <summary>
/// The fields that views of these items sort by.
/// </summary>
public static class ConversationSort
{
	public static readonly SortField Classification = new SortField("Classification");

	public static readonly SortField EverSnoozed = new SortField("EverSnoozed");

	public static readonly SortField HasAttachments = new SortField("HasAttachments");

	public static readonly SortField HasEncryptedMessages = new SortField("HasEncryptedMessages");

	public static readonly SortField HasSignedMessages = new SortField("HasSignedMessages");

	public static readonly SortField HasTrackingPixelMessages = new SortField("HasTrackingPixelMessages");

	public static readonly SortField IsFlagged = new SortField("IsFlagged");

	public static readonly SortField IsUnread = new SortField("IsUnread");

	public static readonly SortField MessageCount = new SortField("MessageCount");

	public static readonly SortField Notes = new SortField("Notes");

	public static readonly SortField OriginationDate = new SortField("OriginationDate");

	public static readonly SortField Preview = new SortField("Preview");

	public static readonly SortField ReceivedDate = new SortField("ReceivedDate");

	public static readonly SortField Recipients = new SortField("Recipients");

	public static readonly SortField Senders = new SortField("Senders");

	public static readonly SortField ShowAfterDate = new SortField("ShowAfterDate");

	public static readonly SortField Subject = new SortField("Subject");

	public static readonly SortField SyncState = new SortField("SyncState");

	/// <summary>Sorts by the first category name, as the given function localizes it.</summary>
	public static SortField GetCategorySort(Func<string, string> localize) => SortFields.Category(localize);

	/// <summary>Sorts by the account, named from its id by the given function.</summary>
	public static SortField GetAccountSort(Func<string, string> accountName) => SortFields.Account(accountName);
}
