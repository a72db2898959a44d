using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule;
using MailClient.UI.Schedule;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Schedule;

/// <summary>
/// What events and tasks share: the iCalendar component's summary, times with their time zones, attendees, recurrence,
/// reminder and the flags of the stored item. Times are kept as given (in their time zone) and as UTC.
/// No reminder is a negative ReminderAdvance and a NextReminder of MaxValue, as in the domain's schedule objects.
/// </summary>
public abstract class ScheduleItem<T> : StoredItem, IScheduleObject, MailClient.Schedule.Recurrence.IRecurringItem, MailClient.UI.Attachments.IAttachmentsItem where T : ScheduleItem<T>
{
	static readonly TimeSpan NoReminder = new TimeSpan(-1);

	string summary = string.Empty, description = string.Empty, location = string.Empty;
	DateTime start, end;
	TimeZoneInfo? startTimeZone, endTimeZone;
	ScheduleClass scheduleClass = ScheduleClass.None;
	ScheduleStatus status;
	ScheduleTransparency transparency;
	TimeSpan reminderAdvance = NoReminder;
	DateTime nextReminder = DateTime.MaxValue;
	ScheduleObjectFlags flags;
	Uri? organizerAddress, organizerSentBy;
	string? organizerDisplayName;
	RecurringItemType type = RecurringItemType.Single;
	bool previouslyScheduled;

	protected ScheduleItem()
	{
		ComponentUid = Guid.NewGuid().ToString();
	}

	[JsonProperty]
	public string ComponentUid { get; protected set; }

	public string Uid => ComponentUid;

	public DateTime LastModified => Updated;

	[JsonProperty]
	public string Summary { get => summary; set => Set(ref summary, value ?? string.Empty); }

	[JsonProperty]
	public string Description { get => description; set => Set(ref description, value ?? string.Empty); }

	[JsonProperty]
	public string Location { get => location; set => Set(ref location, value ?? string.Empty); }

	/// <summary>The start, in StartTimeZone.</summary>
	[JsonProperty]
	public DateTime Start { get => start; set => Set(ref start, DateTime.SpecifyKind(value, DateTimeKind.Unspecified)); }

	/// <summary>The end, in EndTimeZone.</summary>
	[JsonProperty]
	public DateTime End { get => end; set => Set(ref end, DateTime.SpecifyKind(value, DateTimeKind.Unspecified)); }

	[JsonProperty]
	public TimeZoneInfo? StartTimeZone { get => startTimeZone; set => Set(ref startTimeZone, value); }

	[JsonProperty]
	public TimeZoneInfo? EndTimeZone { get => endTimeZone; set => Set(ref endTimeZone, value); }

	static DateTime ToUtc(DateTime time, TimeZoneInfo? zone) =>
		time == DateTime.MinValue || time == DateTime.MaxValue ? time : TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), zone ?? TimeZoneInfo.Local);

	static DateTime FromUtc(DateTime utc, TimeZoneInfo? zone) =>
		utc == DateTime.MinValue || utc == DateTime.MaxValue ? utc : DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), zone ?? TimeZoneInfo.Local), DateTimeKind.Unspecified);

	public DateTime StartUtc => ToUtc(Start, StartTimeZone);

	public DateTime EndUtc => ToUtc(End, EndTimeZone);

	/// <summary>The start in this machine's time zone.</summary>
	public DateTime StartLocal
	{
		get => FromUtc(StartUtc, TimeZoneInfo.Local);
		set => Start = FromUtc(ToUtc(value, TimeZoneInfo.Local), StartTimeZone);
	}

	public DateTime EndLocal
	{
		get => FromUtc(EndUtc, TimeZoneInfo.Local);
		set => End = FromUtc(ToUtc(value, TimeZoneInfo.Local), EndTimeZone);
	}

	public TimeSpan Duration => EndUtc - StartUtc;

	/// <summary>Sets both local times at once (one save).</summary>
	public void SetStartAndEndLocal(DateTime startLocal, DateTime endLocal)
	{
		BeginUpdate();
		StartLocal = startLocal;
		EndLocal = endLocal;
		EndUpdate();
	}

	[JsonProperty]
	public ScheduleClass Class { get => scheduleClass; set => Set(ref scheduleClass, value ?? ScheduleClass.None); }

	[JsonProperty]
	public ScheduleStatus Status { get => status; set => Set(ref status, value); }

	[JsonProperty]
	public ScheduleTransparency Transparency { get => transparency; set => Set(ref transparency, value); }

	[JsonProperty]
	public ScheduleObjectFlags Flags { get => flags; set => Set(ref flags, value); }

	/// <summary>An occurrence or exception as stored; otherwise a master when the item has a recurrence, else a single item.</summary>
	[JsonProperty]
	public RecurringItemType Type
	{
		get => type is RecurringItemType.Occurrence or RecurringItemType.Exception ? type
			: Recurrence is { Frequency: not RecurrenceFrequency.None } ? RecurringItemType.Master : RecurringItemType.Single;
		protected set => type = value;
	}

	[JsonProperty]
	public RecurrenceRule? Recurrence { get; set; }

	/// <summary>The occurrence's original start (UTC) for an occurrence of a recurring item, else MinValue.</summary>
	[JsonProperty]
	public DateTime RecurrenceIdUtc { get; protected set; } = DateTime.MinValue;

	[JsonProperty]
	public TimeZoneInfo? RecurrenceIdTimeZone { get; protected set; }

	public DateTime RecurrenceId => FromUtc(RecurrenceIdUtc, RecurrenceIdTimeZone);

	/// <summary>The recurring item that this occurrence belongs to, or null.</summary>
	public T? ParentItem { get; protected set; }

	IScheduleObject? IScheduleObject.ParentItem => ParentItem;

	IList<string> IScheduleObject.CategoryNames => CategoryNames;

	[JsonProperty]
	public IList<Attendee> Attendees { get; protected set; } = new List<Attendee>();

	[JsonProperty]
	public IList<IAttachment> Attachments { get; protected set; } = new List<IAttachment>();

	public bool HasAttachments => Attachments.Count > 0;

	/// <summary>The attachments as attachments of a mail.</summary>
	public IList<Attachment> ConvertToMailAttachments() => Attachments.Select(a => Attachment.Create(new MailComposer.MimePart(a.ContentStream)
	{
		MediaType = a.ContentType,
		ContentDisposition = new ContentDisposition("attachment") { FileName = a.Filename },
		ContentDescription = string.IsNullOrEmpty(a.Description) ? null : a.Description,
		ContentId = a.ContentId,
	})).ToList();

	/// <summary>Whether the attendees have already been sent the item once.</summary>
	[JsonProperty]
	public bool PreviouslyScheduled { get => previouslyScheduled; set => Set(ref previouslyScheduled, value); }

	[JsonProperty]
	public Uri? OrganizerAddress { get => organizerAddress; set => Set(ref organizerAddress, value); }

	[JsonProperty]
	public string? OrganizerDisplayName { get => organizerDisplayName; set => Set(ref organizerDisplayName, value); }

	[JsonProperty]
	public Uri? OrganizerSentBy { get => organizerSentBy; set => Set(ref organizerSentBy, value); }

	/// <summary>How long before the start the reminder comes; negative for none.</summary>
	[JsonProperty]
	public TimeSpan ReminderAdvance
	{
		get => reminderAdvance;
		set
		{
			if (Set(ref reminderAdvance, value))
				NextReminder = value >= TimeSpan.Zero && StartUtc != DateTime.MinValue && StartUtc != DateTime.MaxValue ? StartUtc - value : DateTime.MaxValue;
		}
	}

	public bool HasReminder
	{
		get => ReminderAdvance >= TimeSpan.Zero || NextReminder != DateTime.MaxValue;
		set
		{
			if (!value)
			{
				ReminderAdvance = NoReminder;
				NextReminder = DateTime.MaxValue;
			}
			else if (!HasReminder)
				ReminderAdvance = TimeSpan.Zero;
		}
	}

	/// <summary>When the next reminder comes (UTC), or MaxValue.</summary>
	[JsonProperty]
	public DateTime NextReminder { get => nextReminder; set => Set(ref nextReminder, value); }

	public DateTime NextReminderLocal
	{
		get => NextReminder == DateTime.MinValue || NextReminder == DateTime.MaxValue ? NextReminder : DateTime.SpecifyKind(NextReminder, DateTimeKind.Utc).ToLocalTime();
		set => NextReminder = value == DateTime.MinValue || value == DateTime.MaxValue ? value : DateTime.SpecifyKind(value, DateTimeKind.Local).ToUniversalTime();
	}

	/// <summary>Takes back the pending reminder.</summary>
	public void DismissReminder() => NextReminder = DateTime.MaxValue;

	/// <summary>Puts the reminder off until the given time.</summary>
	public void SnoozeReminder(DateTime until) => NextReminder = until.Kind == DateTimeKind.Utc ? until : until.ToUniversalTime();

	/// <summary>The item as an iCalendar object.</summary>
	public VObject.Calendar GetCalendar(CalendarScope scope = CalendarScope.All, ScheduleConvertOptions options = ScheduleConvertOptions.None)
		=> ScheduleConverter.ToCalendar(this, scope, options);

	/// <summary>Whether the item is an all-day one (both times at midnight, in whole days).</summary>
	public bool IsAllDay() => Start.TimeOfDay == TimeSpan.Zero && End.TimeOfDay == TimeSpan.Zero && End > Start;

	public ISchedulingAccount? GetSchedulingAccount() => Folder?.Account as ISchedulingAccount;

	public MailAccount? GetMailAccount() => Folder?.Account as MailAccount;

	public string GetAccountName() => QueryCondition.GetFieldValue(Account, "Name")?.ToString() ?? string.Empty;

	/// <summary>The user's role: the organizer when nobody else organizes it, else an attendee.</summary>
	public ScheduleUserRole GetScheduleUserRole() => GetScheduleUserRole(out _, out _);

	public ScheduleUserRole GetScheduleUserRole(out ISchedulingAccount? account, out Attendee? attendee)
	{
		account = GetSchedulingAccount();
		attendee = null;
		if (OrganizerAddress == null || Attendees.Count == 0)
			return ScheduleUserRole.Organizer;
		var own = QueryCondition.GetFieldValue(account, "Address")?.ToString();
		if (own != null && OrganizerAddress.ToString().EndsWith(own, StringComparison.OrdinalIgnoreCase))
			return ScheduleUserRole.Organizer;
		attendee = own == null ? null : Attendees.FirstOrDefault(a => a.AttendeeAddress?.ToString().EndsWith(own, StringComparison.OrdinalIgnoreCase) == true);
		return ScheduleUserRole.Attendee;
	}

	public override ItemFlags QueryFlags => (HasAttachments ? ItemFlags.HasAttachments : 0) | (GetScheduleUserRole() == ScheduleUserRole.Organizer ? ItemFlags.Organized : 0);

	/// <summary>A copy that no folder holds and that stands alone: no recurrence and no series it belongs to.</summary>
	public T CloneAsSingle()
	{
		var copy = (T)CloneItem();
		copy.Recurrence = null;
		copy.Type = RecurringItemType.Single;
		copy.RecurrenceIdUtc = DateTime.MinValue;
		copy.RecurrenceIdTimeZone = null;
		copy.ParentItem = null;
		return copy;
	}

	/// <summary>Gives an item made from an iCalendar component that component's UID.</summary>
	internal void SetComponentUid(string uid) => ComponentUid = uid;
}
