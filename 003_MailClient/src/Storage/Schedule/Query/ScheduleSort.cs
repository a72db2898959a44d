using MailClient.Storage.Query;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// The fields that views of events and tasks sort by.
/// </summary>
public static class ScheduleSort
{
	public static readonly SortField Account = new SortField("AccountId");

	public static readonly SortField Created = new SortField("Created");

	public static readonly SortField Description = new SortField("Description");

	public static readonly SortField End = new SortField("EndUtc");

	public static readonly SortField Folder = new SortField("Folder");

	public static readonly SortField Location = new SortField("Location");

	public static readonly SortField RecurrenceId = new SortField("RecurrenceIdUtc");

	public static readonly SortField Start = new SortField("StartUtc");

	public static readonly SortField Summary = new SortField("Summary");

	public static readonly SortField TodoGroup = SortFields.TodoGroup("TodoGroup");

	public static readonly SortField Type = new SortField("Type");

	public static readonly SortField Uid = new SortField("ComponentUid");

	public static readonly SortField Updated = new SortField("Updated");
}
