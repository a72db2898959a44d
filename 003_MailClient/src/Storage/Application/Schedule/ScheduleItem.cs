using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule;
using MailClient.UI.Schedule.Recurrence;
using MailClient.UI;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Schedule;

/// <summary>
/// What events and tasks share: the iCalendar component's summary, times with their time zones, attendees, recurrence,
/// reminder and the flags of the stored item. Times are kept as given (in their time zone) and as UTC.
/// </summary>
public abstract class ScheduleItem<T> : StoredItem where T : ScheduleItem<T>
{
	string summary = string.Empty, description = string.Empty, location = string.Empty;
	DateTime start, end;
	TimeZoneInfo? startTimeZone, endTimeZone;
	ScheduleClass? scheduleClass;
	ScheduleStatus? status;
	TimeSpan? reminderAdvance;
	DateTime nextReminder;
	ScheduleObjectFlags flags;
	Uri? organizerAddress, organizerSentBy;
	string? organizerDisplayName;

	protected ScheduleItem()
	{
		ComponentUid = Guid.NewGuid().ToString();
	}

	[JsonProperty]
	public string ComponentUid { get; protected set; }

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
	public ScheduleClass? Class { get => scheduleClass; set => Set(ref scheduleClass, value); }

	[JsonProperty]
	public ScheduleStatus? Status { get => status; set => Set(ref status, value); }

	[JsonProperty]
	public ScheduleObjectFlags Flags { get => flags; set => Set(ref flags, value); }

	[JsonProperty]
	public RecurringItemType Type { get; protected set; } = RecurringItemType.None;

	[JsonProperty]
	public IRecurrenceRule? Recurrence { get; set; }

	/// <summary>The occurrence's original start (UTC) for an occurrence of a recurring item.</summary>
	[JsonProperty]
	public DateTime? RecurrenceIdUtc { get; protected set; }

	[JsonProperty]
	public TimeZoneInfo? RecurrenceIdTimeZone { get; protected set; }

	public DateTime? RecurrenceId => RecurrenceIdUtc is DateTime utc ? FromUtc(utc, RecurrenceIdTimeZone) : null;

	/// <summary>The recurring item that this occurrence belongs to, or null.</summary>
	public T? ParentItem { get; protected set; }

	[JsonProperty]
	public List<Attendee> Attendees { get; private set; } = new List<Attendee>();

	[JsonProperty]
	public List<Attachment> Attachments { get; private set; } = new List<Attachment>();

	public bool HasAttachments => Attachments.Count > 0;

	public IList<Attachment> ConvertToMailAttachments() => Attachments.ToList();

	[JsonProperty]
	public Uri? OrganizerAddress { get => organizerAddress; set => Set(ref organizerAddress, value); }

	[JsonProperty]
	public string? OrganizerDisplayName { get => organizerDisplayName; set => Set(ref organizerDisplayName, value); }

	[JsonProperty]
	public Uri? OrganizerSentBy { get => organizerSentBy; set => Set(ref organizerSentBy, value); }

	/// <summary>How long before the start the reminder comes, or null for none.</summary>
	[JsonProperty]
	public TimeSpan? ReminderAdvance
	{
		get => reminderAdvance;
		set
		{
			if (Set(ref reminderAdvance, value))
				NextReminder = value is TimeSpan advance && StartUtc != DateTime.MinValue ? StartUtc - advance : DateTime.MinValue;
		}
	}

	public bool HasReminder
	{
		get => ReminderAdvance != null || NextReminder != DateTime.MinValue;
		set
		{
			if (!value)
			{
				ReminderAdvance = null;
				NextReminder = DateTime.MinValue;
			}
			else if (!HasReminder)
				ReminderAdvance = TimeSpan.Zero;
		}
	}

	/// <summary>When the next reminder comes (UTC), or MinValue.</summary>
	[JsonProperty]
	public DateTime NextReminder { get => nextReminder; set => Set(ref nextReminder, value); }

	public DateTime NextReminderLocal
	{
		get => NextReminder == DateTime.MinValue ? DateTime.MinValue : NextReminder.ToLocalTime();
		set => NextReminder = value == DateTime.MinValue ? value : DateTime.SpecifyKind(value, DateTimeKind.Local).ToUniversalTime();
	}

	/// <summary>Takes back the pending reminder.</summary>
	public void DismissReminder() => NextReminder = DateTime.MinValue;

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
		attendee = own == null ? null : Attendees.FirstOrDefault(a => QueryCondition.GetFieldValue(a, "AttendeeAddress")?.ToString()?.EndsWith(own, StringComparison.OrdinalIgnoreCase) == true);
		return ScheduleUserRole.Attendee;
	}

	public override ItemFlags QueryFlags => (HasAttachments ? ItemFlags.HasAttachments : 0) | (GetScheduleUserRole() == ScheduleUserRole.Organizer ? ItemFlags.Organized : 0);
}
