using MailClient.Storage.Query;

namespace MailClient.Storage.Application.Event;

/// <summary>
/// The fields that views of these items sort by.
/// </summary>
public static class EventSort
{
	public static readonly SortField HasAttachments = new SortField("HasAttachments");

	public static readonly SortField HasReminder = new SortField("HasReminder");

	public static readonly SortField IsOnlineMeeting = new SortField("IsOnlineMeeting");

	/// <summary>Sorts by the first category name, as the given function localizes it.</summary>
	public static SortField GetCategorySort(Func<string, string> localize) => SortFields.Category(localize);
}
