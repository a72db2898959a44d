using System.Drawing;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Query;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Event;

/// <summary>
/// A stored calendar event (or one occurrence of a recurring one).
/// </summary>
public class EventItem : ScheduleItem<EventItem>, IEvent, ITodoItem, MailClient.UI.Schedule.IItemCreation<EventItem, MailClient.Storage.Schedule.Data.IScheduleRepositoryItem>
{
	Uri? onlineMeetingUri;

	public EventItem()
	{
	}

	/// <summary>An event with the values of the given one; a temporary one is not stored when changed.</summary>
	public EventItem(IEvent evnt, bool temp = false)
	{
		BeginUpdate();
		ItemSerializer.CopyProperties(evnt, this);
		ComponentUid = evnt.Uid;
		CategoryNames.UnionWith(evnt.CategoryNames);
		Attendees = evnt.Attendees.ToList();
		Attachments = evnt.Attachments.ToList();
		IsTemporary = temp;
		EndUpdate();
	}

	/// <summary>The occurrence of a recurring event that starts at the given time (in the given time zone).</summary>
	public EventItem(EventItem master, DateTime recurrenceId, TimeZoneInfo? recurrenceIdTimeZone)
		: this((IEvent)master, true)
	{
		var duration = master.Duration;
		ParentItem = master;
		Type = RecurringItemType.Occurrence;
		RecurrenceIdTimeZone = recurrenceIdTimeZone ?? master.StartTimeZone;
		RecurrenceIdUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(recurrenceId, DateTimeKind.Unspecified), RecurrenceIdTimeZone ?? TimeZoneInfo.Local);
		StartLocal = RecurrenceIdUtc.ToLocalTime();
		EndLocal = StartLocal + duration;
	}

	/// <summary>A copy that only lives in memory (a form's working copy).</summary>
	public bool IsTemporary { get; }

	[JsonProperty]
	public Uri? OnlineMeetingUri { get => onlineMeetingUri; set => Set(ref onlineMeetingUri, value); }

	public bool IsOnlineMeeting => OnlineMeetingUri != null;

	public string UniqueId => ComponentUid;

	public EventItem DataObject => this;

	/// <summary>An event that someone else organizes and that the user is invited to.</summary>
	public bool IsInvitation => GetScheduleUserRole() != ScheduleUserRole.Organizer;

	public bool CanForward() => !IsGhost || ParentItem is { IsGhost: false };

	/// <summary>Whether the event takes place (partly) in the week that starts on the given day.</summary>
	public bool IsInWeek(DateTime weekStart) => IsOverlapping(weekStart.Date, weekStart.Date.AddDays(7));

	/// <summary>Whether the event takes place (partly) between the given local times.</summary>
	public bool IsOverlapping(DateTime start, DateTime end) => StartLocal < end && (EndLocal > start || EndLocal == StartLocal && StartLocal >= start);

	/// <summary>Whether the event ends on a later day than it starts.</summary>
	public bool IsMultiday() => LastDay > StartLocal.Date;

	public bool SpansLocalMidnight() => LastDay != StartLocal.Date;

	DateTime LastDay => EndLocal > StartLocal ? EndLocal.AddTicks(-1).Date : StartLocal.Date;

	DateTime ITodoItem.Due => StartLocal;

	DateTime ITodoItem.Date2 => EndLocal;

	bool ITodoItem.DateOnly => IsAllDay();

	bool ITodoItem.IsCompleted
	{
		get => EndUtc < DateTime.UtcNow;
		set { }
	}

	public Color PrimaryCategoryColor => Folder?.GetColor() ?? Color.Empty;

	public override ItemFlags QueryFlags => base.QueryFlags | (IsOnlineMeeting ? ItemFlags.OnlineMeeting : 0) | (IsInvitation ? ItemFlags.Invitation : 0);
}
