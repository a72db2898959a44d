/*
 * Builds a task on top of ScheduleComposer, passing the due time in as the base's end and adding
 * the completion time, percent complete and a conference link. Everything else, including the UID
 * and reminder defaults, comes from the base constructor.
 */
using MailClient.Attachments;
using MailClient.Schedule.Recurrence;

namespace MailClient.Schedule.Task;

/// <summary>A task being put together, before it is stored.</summary>
public class TaskComposer : ScheduleComposer, ITask
{
	public TaskComposer(string? uid, RecurrenceRule? recurrence, DateTime created,
		DateTime start, DateTime startUtc, TimeZoneInfo? startTimeZone,
		DateTime due, DateTime dueUtc, TimeZoneInfo? dueTimeZone,
		DateTime completed, int percentComplete,
		ScheduleStatus status, string? summary, string? description, string? location, Uri? conferenceUri,
		IEnumerable<string>? categories, IEnumerable<Attendee.Attendee>? attendees,
		string? organizerDisplayName, Uri? url,
		ScheduleClass? scheduleClass, ScheduleTransparency transparency, TimeSpan reminderAdvance, DateTime nextReminder,
		DateTime recurrenceId, DateTime recurrenceIdUtc, TimeZoneInfo? recurrenceIdTimeZone, IEnumerable<IAttachment>? attachments,
		DateTime lastModified = default)
		: base(uid, recurrence, created, start, startUtc, startTimeZone, due, dueUtc, dueTimeZone, status, summary, description, location,
			categories, attendees, organizerDisplayName, url, scheduleClass, transparency, reminderAdvance, nextReminder,
			recurrenceId, recurrenceIdUtc, recurrenceIdTimeZone, attachments)
	{
		Completed = completed;
		PercentComplete = percentComplete;
		ConferenceUri = conferenceUri;
		// A given last-modified time replaces the one the base copied from Created, and the
		// default keeps the created time.
		if (lastModified != default)
			LastModified = lastModified;
	}

	public DateTime Completed { get; set; }

	public int PercentComplete { get; set; }

	public TimeSpan Duration { get; set; }

	/// <summary>A link to a meeting about the task.</summary>
	public Uri? ConferenceUri { get; set; }
}
