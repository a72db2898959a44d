using MailClient.Storage.Query;

namespace MailClient.Storage.Application.Task;

/// <summary>
/// The fields that views of these items sort by.
/// </summary>
public static class TaskSort
{
	public static readonly SortField Completed = new SortField("Completed");

	public static readonly SortField HasAttachments = new SortField("HasAttachments");

	public static readonly SortField HasReminder = new SortField("HasReminder");

	public static readonly SortField IsCompleted = new SortField("IsCompleted");

	public static readonly SortField PercentComplete = new SortField("PercentComplete");

	public static readonly SortField Status = new SortField("Status");

	public static readonly SortField TodoSort = SortFields.TodoGroup("TodoSort");

	/// <summary>Sorts by the first category name, as the given function localizes it.</summary>
	public static SortField GetCategorySort(Func<string, string> localize) => SortFields.Category(localize);
}
