using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;

namespace MailClient.ThemeEditor.UI;

/// <summary>
/// The sample events of the calendar previews, kept in a calendar folder of the editor's own
/// temporary database. They lie in the current week, so the preview shows them whatever day the
/// editor runs.
/// </summary>
public static class EventsProvider
{
	private const string FolderName = "Calendar";

	/// <summary>
	/// Fills the sample calendar once (the editor's database starts empty).
	/// </summary>
	public static void SetUpEvents()
	{
		Folder folder = GetEventFolder();
		if (folder.EventItems.HasAny())
			return;
		DateTime today = DateTime.Today;
		folder.EventItems.Add(CreateEvent("Team meeting", "Meeting room 1", today.AddHours(9), TimeSpan.FromHours(1)));
		folder.EventItems.Add(CreateEvent("Lunch with Janice", "Restaurant", today.AddHours(12), TimeSpan.FromHours(1.5)));
		folder.EventItems.Add(CreateEvent("Project review", "Meeting room 2", today.AddDays(1).AddHours(14), TimeSpan.FromHours(2)));
		folder.EventItems.Add(CreateEvent("Conference", "Convention centre", today.AddDays(2), TimeSpan.FromDays(2)));
	}

	/// <summary>
	/// The folder of the sample events, in the local account.
	/// </summary>
	public static Folder GetEventFolder()
	{
		return MailClient.Program.AccountManager.FallbackMailAccount.FolderCache.GetOrCreateFolder(FolderName, FolderType.Calendar, SpecialFolderType.Calendar);
	}

	private static EventItem CreateEvent(string summary, string location, DateTime start, TimeSpan length)
	{
		TimeZoneInfo zone = TimeZoneInfo.Local;
		DateTime end = start + length;
		// A negative advance with no next reminder: the samples never raise a reminder.
		var composer = new EventComposer(null, null, DateTime.UtcNow,
			DateTime.SpecifyKind(start, DateTimeKind.Unspecified), TimeZoneInfo.ConvertTimeToUtc(start, zone), zone,
			DateTime.SpecifyKind(end, DateTimeKind.Unspecified), TimeZoneInfo.ConvertTimeToUtc(end, zone), zone,
			ScheduleStatus.Confirmed, summary, string.Empty, location, null,
			null, null, string.Empty, null,
			null, ScheduleTransparency.Opaque, TimeSpan.FromTicks(-1), DateTime.MaxValue,
			DateTime.MinValue, DateTime.MinValue, zone, null);
		return new EventItem(composer);
	}
}
