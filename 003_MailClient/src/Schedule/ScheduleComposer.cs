/*
 * Holds every field of an event or task in memory, filling defaults for whatever the caller leaves
 * empty. Each time is kept three ways: wall-clock value, UTC value and zone. The Local setters
 * rewrite the UTC value and the wall-clock value together. The item's place in a recurrence is
 * derived from ParentItem, RecurrenceId and Recurrence rather than stored. BeginUpdate and
 * EndUpdate nest through one counter, and GetCalendar hands the item to ScheduleConverter.
 */
using MailClient.Attachments;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Storage.Application;
using MailClient.UI.Schedule;

namespace MailClient.Schedule;

/// <summary>An event or task being put together in memory, before it is stored.</summary>
public abstract class ScheduleComposer : IScheduleObject
{
	/// <summary>
	/// Number of open BeginUpdate calls; LastModified is stamped only when this drops back to zero.
	/// </summary>
	private int updateDepth;

	protected ScheduleComposer(string? uid, RecurrenceRule? recurrence, DateTime created,
		DateTime start, DateTime startUtc, TimeZoneInfo? startTimeZone,
		DateTime end, DateTime endUtc, TimeZoneInfo? endTimeZone,
		ScheduleStatus status, string? summary, string? description, string? location,
		IEnumerable<string>? categories, IEnumerable<Attendee.Attendee>? attendees,
		string? organizerDisplayName, Uri? organizerAddress,
		ScheduleClass? scheduleClass, ScheduleTransparency transparency, TimeSpan reminderAdvance, DateTime nextReminder,
		DateTime recurrenceId, DateTime recurrenceIdUtc, TimeZoneInfo? recurrenceIdTimeZone, IEnumerable<IAttachment>? attachments)
	{
		// An empty or null uid gets a fresh GUID, so Uid is never empty after construction.
		Uid = string.IsNullOrEmpty(uid) ? Guid.NewGuid().ToString() : uid!;
		Recurrence = recurrence;
		// A default created time means now, and LastModified starts equal to it.
		Created = created == default ? DateTime.UtcNow : created;
		LastModified = Created;
		Start = start;
		StartUtc = startUtc;
		StartTimeZone = startTimeZone;
		End = end;
		EndUtc = endUtc;
		EndTimeZone = endTimeZone;
		Status = status;
		Summary = summary ?? string.Empty;
		Description = description ?? string.Empty;
		Location = location ?? string.Empty;
		categoryNames.UnionWith(categories ?? Enumerable.Empty<string>());
		Attendees = new List<Attendee.Attendee>(attendees ?? Enumerable.Empty<Attendee.Attendee>());
		OrganizerDisplayName = organizerDisplayName;
		OrganizerAddress = organizerAddress;
		Class = scheduleClass ?? ScheduleClass.None;
		Transparency = transparency;
		ReminderAdvance = reminderAdvance;
		// Without an explicit next reminder, it is the UTC start minus the advance, so a 10:00 UTC
		// start with a 15-minute advance gives 09:45. A negative advance, or a start at MinValue
		// or MaxValue, gives MaxValue, which HasReminder reads as no reminder.
		NextReminder = nextReminder == default
			? (reminderAdvance.Ticks >= 0 && startUtc != DateTime.MinValue && startUtc != DateTime.MaxValue ? startUtc - reminderAdvance : DateTime.MaxValue)
			: nextReminder;
		RecurrenceId = recurrenceId;
		RecurrenceIdUtc = recurrenceIdUtc;
		RecurrenceIdTimeZone = recurrenceIdTimeZone;
		Attachments = new List<IAttachment>(attachments ?? Enumerable.Empty<IAttachment>());
		if (recurrence != null)
			recurrence.TimeZone ??= startTimeZone;
	}

	public string Uid { get; set; }

	public string Summary { get; set; }

	public string Description { get; set; }

	public string Location { get; set; }

	public ScheduleStatus Status { get; set; }

	public ScheduleClass Class { get; set; }

	public ScheduleTransparency Transparency { get; set; }

	public DateTime Start { get; set; }

	public DateTime StartUtc { get; set; }

	public TimeZoneInfo? StartTimeZone { get; set; }

	public DateTime StartLocal
	{
		// MinValue and MaxValue pass through unconverted so they stay recognizable as unset
		// markers.
		get => StartUtc == DateTime.MinValue || StartUtc == DateTime.MaxValue ? StartUtc : StartUtc.ToLocalTime();
		set
		{
			// StartUtc must be set first because Start is derived from it: the machine-local value
			// goes to UTC, then into StartTimeZone, and its kind is cleared to Unspecified.
			StartUtc = TimeZoneConvert.ConvertTimeToUtc(value, TimeZoneInfo.Local);
			Start = DateTime.SpecifyKind(TimeZoneConvert.ConvertTimeFromUtc(StartUtc, StartTimeZone), DateTimeKind.Unspecified);
		}
	}

	public DateTime End { get; set; }

	public DateTime EndUtc { get; set; }

	public TimeZoneInfo? EndTimeZone { get; set; }

	public DateTime EndLocal
	{
		get => EndUtc == DateTime.MinValue || EndUtc == DateTime.MaxValue ? EndUtc : EndUtc.ToLocalTime();
		set
		{
			EndUtc = TimeZoneConvert.ConvertTimeToUtc(value, TimeZoneInfo.Local);
			End = DateTime.SpecifyKind(TimeZoneConvert.ConvertTimeFromUtc(EndUtc, EndTimeZone), DateTimeKind.Unspecified);
		}
	}

	public DateTime Created { get; set; }

	public DateTime LastModified { get; set; }

	private readonly CategoryNameSet categoryNames = new CategoryNameSet();

	public IList<string> CategoryNames => categoryNames;

	ISet<string> ICategorizableItem.CategoryNames => categoryNames;

	public IList<Attendee.Attendee> Attendees { get; }

	public IList<IAttachment> Attachments { get; }

	public string? OrganizerDisplayName { get; set; }

	public Uri? OrganizerAddress { get; set; }

	public Uri? OrganizerSentBy { get; set; }

	public TimeSpan ReminderAdvance { get; set; }

	/// <summary>
	/// Needs both a non-negative advance and a NextReminder other than MaxValue; DismissReminder
	/// clears it by setting MaxValue.
	/// </summary>
	public bool HasReminder => ReminderAdvance.Ticks >= 0 && NextReminder != DateTime.MaxValue;

	public DateTime NextReminder { get; set; }

	/// <summary>
	/// NextReminder is read as UTC whatever its kind, and the MinValue and MaxValue markers are
	/// returned unchanged.
	/// </summary>
	public DateTime NextReminderLocal => NextReminder == DateTime.MinValue || NextReminder == DateTime.MaxValue ? NextReminder : DateTime.SpecifyKind(NextReminder, DateTimeKind.Utc).ToLocalTime();

	/// <summary>
	/// With a parent, the item is an Exception when it has a RecurrenceId and an Occurrence
	/// otherwise. Without one, it is a Master only when its rule has a frequency other than None,
	/// and Single otherwise.
	/// </summary>
	public RecurringItemType Type
		=> ParentItem != null
			? (RecurrenceId != DateTime.MinValue ? RecurringItemType.Exception : RecurringItemType.Occurrence)
			: Recurrence != null && Recurrence.Frequency != RecurrenceFrequency.None ? RecurringItemType.Master : RecurringItemType.Single;

	public RecurrenceRule? Recurrence { get; set; }

	public DateTime RecurrenceId { get; set; }

	public DateTime RecurrenceIdUtc { get; set; }

	public TimeZoneInfo? RecurrenceIdTimeZone { get; set; }

	public IScheduleObject? ParentItem { get; set; }

	public Folder? Folder { get; set; }

	public bool PreviouslyScheduled { get; set; }

	public bool IsAllDay() => ScheduleUtils.IsAllDay(this);

	public void DismissReminder() => NextReminder = DateTime.MaxValue;

	/// <summary>
	/// A Local or Unspecified time goes through ToUniversalTime, which reads Unspecified as local.
	/// </summary>
	public void SnoozeReminder(DateTime until) => NextReminder = until.Kind == DateTimeKind.Utc ? until : until.ToUniversalTime();

	public void BeginUpdate() => updateDepth++;

	/// <summary>Ends a batch of changes; the outermost end stamps the item as modified.</summary>
	public void EndUpdate()
	{
		// An EndUpdate without a matching BeginUpdate leaves the counter at zero and stamps
		// nothing; after Begin, Begin, End, End only the second End stamps.
		if (updateDepth > 0 && --updateDepth == 0)
			LastModified = DateTime.UtcNow;
	}

	public VObject.Calendar GetCalendar(CalendarScope scope = CalendarScope.All, ScheduleConvertOptions options = ScheduleConvertOptions.None)
		=> ScheduleConverter.ToCalendar(this, scope, options);

	public override string ToString() => Summary;
}
