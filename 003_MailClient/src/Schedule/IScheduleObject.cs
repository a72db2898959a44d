using MailClient.Attachments;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.UI.Schedule;

namespace MailClient.Schedule;

/// <summary>An event or a task: what it is about, when, who takes part, how it repeats and when to remind.</summary>
public interface IScheduleObject : ICategorizableItem, MailClient.UI.Attachments.IAttachmentsItem
{
	/// <summary>The unique id of the item (iCalendar UID).</summary>
	string Uid { get; }

	string Summary { get; }

	string Description { get; }

	string Location { get; }

	ScheduleStatus Status { get; }

	ScheduleClass Class { get; set; }

	ScheduleTransparency Transparency { get; set; }

	/// <summary>The start as written, in <see cref="StartTimeZone"/>.</summary>
	DateTime Start { get; }

	DateTime StartUtc { get; }

	TimeZoneInfo? StartTimeZone { get; }

	/// <summary>The start in the user's local time.</summary>
	DateTime StartLocal { get; set; }

	/// <summary>The end (for a task: when it is due) as written, in <see cref="EndTimeZone"/>.</summary>
	DateTime End { get; }

	DateTime EndUtc { get; }

	TimeZoneInfo? EndTimeZone { get; }

	/// <summary>The end in the user's local time.</summary>
	DateTime EndLocal { get; set; }

	DateTime Created { get; }

	DateTime LastModified { get; }

	new IList<string> CategoryNames { get; }

	IList<Attendee.Attendee> Attendees { get; }

	new IList<IAttachment> Attachments { get; }

	string? OrganizerDisplayName { get; }

	Uri? OrganizerAddress { get; }

	/// <summary>Who acts for the organizer (SENT-BY); null when the organizer acts alone.</summary>
	Uri? OrganizerSentBy { get; set; }

	/// <summary>How long before the start to remind; TimeSpan(-1) for no reminder.</summary>
	TimeSpan ReminderAdvance { get; }

	bool HasReminder { get; }

	/// <summary>When the next reminder is due (UTC); MaxValue when none is.</summary>
	DateTime NextReminder { get; }

	DateTime NextReminderLocal { get; }

	RecurringItemType Type { get; }

	RecurrenceRule? Recurrence { get; }

	/// <summary>For an occurrence or exception: the start of the occurrence it stands for, in <see cref="RecurrenceIdTimeZone"/>.</summary>
	DateTime RecurrenceId { get; }

	DateTime RecurrenceIdUtc { get; }

	TimeZoneInfo? RecurrenceIdTimeZone { get; }

	/// <summary>The series an occurrence or exception belongs to; null for other items.</summary>
	IScheduleObject? ParentItem { get; }

	/// <summary>The folder the item is stored in; null for an item not stored.</summary>
	Folder? Folder { get; }

	/// <summary>Whether the attendees have already been sent the item once.</summary>
	bool PreviouslyScheduled { get; }

	bool IsAllDay();

	void DismissReminder();

	void SnoozeReminder(DateTime until);

	/// <summary>Starts a batch of changes, stored together at <see cref="EndUpdate"/>.</summary>
	void BeginUpdate();

	void EndUpdate();

	/// <summary>The item as an iCalendar object.</summary>
	VObject.Calendar GetCalendar(CalendarScope scope = CalendarScope.All, ScheduleConvertOptions options = ScheduleConvertOptions.None);
}
