/*
 * Builds an event before it is stored. The ScheduleComposer base receives all the shared
 * scheduling fields, and this class adds the event's URL, an online-meeting link and a multi-day
 * check. The link is never set by the constructor, so callers must assign it afterwards.
 */
using MailClient.Attachments;
using MailClient.Schedule.Recurrence;

namespace MailClient.Schedule.Event;

/// <summary>An event being put together, before it is stored.</summary>
public class EventComposer : ScheduleComposer, IEvent
{
	/// <summary>
	/// Every argument except url goes unchanged, and in the same order, to the base constructor.
	/// </summary>
	public EventComposer(string? uid, RecurrenceRule? recurrence, DateTime created,
		DateTime start, DateTime startUtc, TimeZoneInfo? startTimeZone,
		DateTime end, DateTime endUtc, TimeZoneInfo? endTimeZone,
		ScheduleStatus status, string? summary, string? description, string? location, Uri? url,
		IEnumerable<string>? categories, IEnumerable<Attendee.Attendee>? attendees,
		string? organizerDisplayName, Uri? organizerAddress,
		ScheduleClass? scheduleClass, ScheduleTransparency transparency, TimeSpan reminderAdvance, DateTime nextReminder,
		DateTime recurrenceId, DateTime recurrenceIdUtc, TimeZoneInfo? recurrenceIdTimeZone, IEnumerable<IAttachment>? attachments)
		: base(uid, recurrence, created, start, startUtc, startTimeZone, end, endUtc, endTimeZone, status, summary, description, location,
			categories, attendees, organizerDisplayName, organizerAddress, scheduleClass, transparency, reminderAdvance, nextReminder,
			recurrenceId, recurrenceIdUtc, recurrenceIdTimeZone, attachments)
	{
		Url = url;
	}

	/// <summary>A page about the event (iCalendar URL).</summary>
	public Uri? Url { get; set; }

	/// <summary>
	/// Stays null until assigned, because no constructor argument feeds it.
	/// </summary>
	public Uri? OnlineMeetingUri { get; set; }

	/// <summary>
	/// Delegates to ScheduleUtils.IsMultiday, passing this composer as the item.
	/// </summary>
	public bool IsMultiday() => ScheduleUtils.IsMultiday(this);
}
