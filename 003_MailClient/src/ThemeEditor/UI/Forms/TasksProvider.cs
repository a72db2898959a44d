using MailClient.Schedule;
using MailClient.Schedule.Task;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Task;

namespace MailClient.ThemeEditor.UI.Forms;

/// <summary>
/// The sample tasks of the task list previews, kept in a task folder of the editor's own temporary
/// database: one overdue, one due today, one later and one done, so each look of a task shows.
/// </summary>
public static class TasksProvider
{
	private const string FolderName = "Tasks";

	/// <summary>
	/// Fills the sample task folder once (the editor's database starts empty).
	/// </summary>
	public static void SetUpTasks()
	{
		Folder folder = MailClient.Program.AccountManager.FallbackMailAccount.FolderCache.GetOrCreateFolder(FolderName, FolderType.Task, SpecialFolderType.Task);
		if (folder.TaskItems.HasAny())
			return;
		DateTime today = DateTime.Today;
		folder.TaskItems.Add(CreateTask("Send the quarterly report", today.AddDays(-2), today.AddDays(-1), 50));
		folder.TaskItems.Add(CreateTask("Call the customer", today, today.AddHours(17), 0));
		folder.TaskItems.Add(CreateTask("Prepare the presentation", today, today.AddDays(3), 20));
		folder.TaskItems.Add(CreateTask("Book the flight", today.AddDays(-3), today.AddDays(-2), 100));
	}

	private static TaskItem CreateTask(string summary, DateTime start, DateTime due, int percentComplete)
	{
		TimeZoneInfo zone = TimeZoneInfo.Local;
		bool done = percentComplete == 100;
		// A negative advance with no next reminder: the samples never raise a reminder.
		var composer = new TaskComposer(null, null, DateTime.UtcNow,
			DateTime.SpecifyKind(start, DateTimeKind.Unspecified), TimeZoneInfo.ConvertTimeToUtc(start, zone), zone,
			DateTime.SpecifyKind(due, DateTimeKind.Unspecified), TimeZoneInfo.ConvertTimeToUtc(due, zone), zone,
			done ? DateTime.UtcNow : DateTime.MinValue, percentComplete,
			done ? ScheduleStatus.Completed : ScheduleStatus.InProcess, summary, string.Empty, string.Empty, null,
			null, null, string.Empty, null,
			null, ScheduleTransparency.Opaque, TimeSpan.FromTicks(-1), DateTime.MaxValue,
			DateTime.MinValue, DateTime.MinValue, zone, null);
		return new TaskItem(composer);
	}
}
