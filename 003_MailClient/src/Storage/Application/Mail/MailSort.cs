using MailClient.Storage.Query;

namespace MailClient.Storage.Application.Mail;

/// <summary>
/// The fields that views of these items sort by.
/// </summary>
public static class MailSort
{
	public static readonly SortField Classification = new SortField("Classification");

	public static readonly SortField EverSnoozed = new SortField("EverSnoozed");

	public static readonly SortField Flagged = new SortField("Flagged");

	public static readonly SortField Folder = new SortField("Folder");

	public static readonly SortField From = new SortField("From");

	public static readonly SortField HasAttachments = new SortField("HasAttachments");

	public static readonly SortField HasBeenRead = new SortField("HasBeenRead");

	public static readonly SortField Importance = new SortField("Importance");

	public static readonly SortField IsEncrypted = new SortField("IsEncrypted");

	public static readonly SortField IsSigned = new SortField("IsSigned");

	public static readonly SortField Notes = new SortField("Notes");

	public static readonly SortField OriginationDate = new SortField("OriginationDate");

	public static readonly SortField Preview = new SortField("Preview");

	public static readonly SortField ReceivedDate = new SortField("ReceivedDate");

	public static readonly SortField ShowAfterDate = new SortField("ShowAfterDate");

	public static readonly SortField Size = new SortField("Size");

	public static readonly SortField Subject = new SortField("Subject");

	public static readonly SortField SyncState = new SortField("SyncState");

	public static readonly SortField To = new SortField("To");

	public static readonly SortField TrackingPixel = new SortField("TrackingPixel");

	/// <summary>Sorts by the first category name, as the given function localizes it.</summary>
	public static SortField GetCategorySort(Func<string, string> localize) => SortFields.Category(localize);

	/// <summary>Sorts by the account, named from its id by the given function.</summary>
	public static SortField GetAccountSort(Func<string, string> accountName) => SortFields.Account(accountName);
}
