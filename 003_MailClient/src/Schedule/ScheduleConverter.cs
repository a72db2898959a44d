/*
 * Translates between schedule items and iCalendar objects in both directions. ToCalendar wraps one
 * item in a VCALENDAR, and ToComponent writes a VTODO for tasks or a VEVENT otherwise, with times
 * through DateTimeProperty, the reminder as a VALARM and attendees through ToProperty.
 * ToScheduleObject reads a VTODO or VEVENT back into a new stored item via Fill, which uses
 * ReadTime for times and ToAttendee for attendees. Status, attendee type, role and participation
 * status are mapped by switches on both the writing and the reading side, so changing a value
 * needs edits in both places.
 */
using System.Globalization;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.UI.Schedule;
using Calendar = MailClient.VObject.Calendar;
using Component = MailClient.VObject.Component;
using MailClient.VObject.CalendarComponents;
using MailClient.VObject.CalendarProperties;
using MailClient.VObject.Properties;

namespace MailClient.Schedule;

/// <summary>Writes events and tasks as iCalendar objects.</summary>
public static class ScheduleConverter
{
	/// <summary>
	/// Written as the calendar's PRODID.
	/// </summary>
	public const string ProductId = "-//MailClient//MailClient//EN";

	/// <summary>
	/// The item as a VCALENDAR holding one VEVENT or VTODO: the series for <see cref="CalendarScope.All"/>,
	/// or (for an occurrence) just that occurrence for <see cref="CalendarScope.Selected"/>.
	/// </summary>
	public static Calendar ToCalendar(IScheduleObject item, CalendarScope scope, ScheduleConvertOptions options)
	{
		var calendar = new Calendar();
		calendar.Properties.Add(new TextProperty("VERSION", "2.0"));
		calendar.ProductId = new ProdId(ProductId);
		// For the whole series, an occurrence or exception is swapped for its parent so that the
		// master is written.
		if (scope == CalendarScope.All && item.ParentItem != null)
			item = item.ParentItem;
		calendar.Components.Add(ToComponent(item, scope));
		return calendar;
	}

	private static ScheduleComponent ToComponent(IScheduleObject item, CalendarScope scope)
	{
		// Tasks become VTODO and anything else VEVENT; the same test later picks DUE over DTEND,
		// skips TRANSP and adds the task-only fields.
		ScheduleComponent component = item is Task.ITask ? new Todo() : new VObject.CalendarComponents.Event();
		component.Uid = item.Uid;
		var props = component.Properties;
		// DTSTAMP is always the current UTC time, so two calls on the same item give different
		// output.
		props.Add(DateTimeProperty("DTSTAMP", DateTime.UtcNow, TimeZoneInfo.Utc, false));
		// MinValue marks an unset time; set times are converted to UTC before writing.
		if (item.Created != DateTime.MinValue)
			props.Add(DateTimeProperty("CREATED", item.Created.ToUniversalTime(), TimeZoneInfo.Utc, false));
		if (item.LastModified != DateTime.MinValue)
			props.Add(DateTimeProperty("LAST-MODIFIED", item.LastModified.ToUniversalTime(), TimeZoneInfo.Utc, false));

		// All-day is computed once and makes DTSTART, DTEND or DUE, RECURRENCE-ID and EXDATE
		// date-only values.
		bool allDay = item.IsAllDay();
		if (item.Start != DateTime.MinValue)
			props.Add(DateTimeProperty("DTSTART", item.Start, item.StartTimeZone, allDay));
		// An end at MinValue or MaxValue counts as open and is left out.
		if (item.End != DateTime.MinValue && item.End != DateTime.MaxValue)
			props.Add(DateTimeProperty(item is Task.ITask ? "DUE" : "DTEND", item.End, item.EndTimeZone, allDay));
		// RECURRENCE-ID is written only when a single occurrence is exported, because the series
		// scope writes the master.
		if (scope == CalendarScope.Selected && item.RecurrenceId != DateTime.MinValue)
			props.Add(DateTimeProperty("RECURRENCE-ID", item.RecurrenceId, item.RecurrenceIdTimeZone, allDay));

		AddText(props, "SUMMARY", item.Summary);
		AddText(props, "DESCRIPTION", item.Description);
		AddText(props, "LOCATION", item.Location);
		// Names are escaped one by one and then joined with commas into one property.
		if (item.CategoryNames.Count > 0)
			props.Add(new TextProperty("CATEGORIES", null, string.Join(",", item.CategoryNames.Select(TextProperty.Escape))));
		// Default, which None shares, writes no CLASS.
		if (item.Class.Class is StandardScheduleClass.Public or StandardScheduleClass.Private or StandardScheduleClass.Confidential)
			props.Add(new TextProperty("CLASS", item.Class.Class.ToString().ToUpperInvariant()));
		if (item is not Task.ITask)
			props.Add(new TextProperty("TRANSP", item.Transparency == ScheduleTransparency.Transparent ? "TRANSPARENT" : "OPAQUE"));
		props.Add(new TextProperty("STATUS", StatusText(item)));

		if (item is Task.ITask task)
		{
			// Zero percent is left out.
			if (task.PercentComplete > 0)
				props.Add(new TextProperty("PERCENT-COMPLETE", task.PercentComplete.ToString(CultureInfo.InvariantCulture)));
			if (task.Completed != DateTime.MaxValue && task.Completed != DateTime.MinValue)
				props.Add(DateTimeProperty("COMPLETED", task.Completed.ToUniversalTime(), TimeZoneInfo.Utc, false));
		}
		if (item is Event.IEvent evnt && evnt.OnlineMeetingUri != null)
			props.Add(new UriProperty("URL", null, evnt.OnlineMeetingUri.OriginalString));

		if (item.OrganizerAddress != null)
		{
			var organizer = new Organizer(item.OrganizerAddress);
			if (!string.IsNullOrEmpty(item.OrganizerDisplayName))
				organizer.CommonName = item.OrganizerDisplayName;
			organizer.SentBy = item.OrganizerSentBy;
			props.Add(organizer);
		}
		foreach (var attendee in item.Attendees)
			props.Add(ToProperty(attendee));

		// The rule and its exclusions are written only for the series scope and a frequency other
		// than None; each exception date uses the start's zone.
		if (scope == CalendarScope.All && item.Recurrence is { } rule && rule.Frequency != RecurrenceFrequency.None)
		{
			props.Add(new Property("RRULE", null, rule.ToString()));
			foreach (var exception in rule.ExceptionRecurrenceIds)
				props.Add(DateTimeProperty("EXDATE", exception, item.StartTimeZone, allDay));
		}

		// The trigger is the advance as a negative duration, so it fires that long before the
		// start: a 15-minute advance gives -PT15M.
		if (item.HasReminder)
		{
			var alarm = new Component("VALARM");
			alarm.Properties.Add(new TextProperty("ACTION", "DISPLAY"));
			alarm.Properties.Add(new TextProperty("DESCRIPTION", item.Summary ?? string.Empty));
			alarm.Properties.Add(new Property("TRIGGER", null, "-" + Duration(item.ReminderAdvance)));
			component.Components.Add(alarm);
		}
		return component;
	}

	private static void AddText(PropertyCollection props, string name, string? text)
	{
		if (!string.IsNullOrEmpty(text))
			props.Add(new TextProperty(name, text!));
	}

	/// <summary>
	/// NeedsAction and any unlisted status, Confirmed included, become NEEDS-ACTION for a task and
	/// CONFIRMED for an event.
	/// </summary>
	private static string StatusText(IScheduleObject item) => item.Status switch
	{
		ScheduleStatus.Tentative => "TENTATIVE",
		ScheduleStatus.Cancelled => "CANCELLED",
		ScheduleStatus.Completed => "COMPLETED",
		ScheduleStatus.InProcess => "IN-PROCESS",
		ScheduleStatus.NeedsAction => item is Task.ITask ? "NEEDS-ACTION" : "CONFIRMED",
		_ => item is Task.ITask ? "NEEDS-ACTION" : "CONFIRMED",
	};

	/// <summary>
	/// Unlisted types, roles and part statuses fall back to INDIVIDUAL, REQ-PARTICIPANT and
	/// NEEDS-ACTION. RSVP, SENT-BY and the delegation parameters are added only when they carry a
	/// value.
	/// </summary>
	private static Property ToProperty(Attendee.Attendee attendee)
	{
		var property = new VObject.CalendarProperties.Attendee(attendee.AttendeeAddress);
		if (!string.IsNullOrEmpty(attendee.DisplayName))
			property.CommonName = attendee.DisplayName;
		property.SetParameter("CUTYPE", attendee.Type.Type switch
		{
			StandardAttendeeType.Group => "GROUP",
			StandardAttendeeType.Resource => "RESOURCE",
			StandardAttendeeType.Location => "ROOM",
			StandardAttendeeType.Unknown => "UNKNOWN",
			_ => "INDIVIDUAL",
		});
		property.Role = attendee.Role.Role switch
		{
			StandardAttendeeRole.Chair => "CHAIR",
			StandardAttendeeRole.OptionalParticipant => "OPT-PARTICIPANT",
			StandardAttendeeRole.NonParticipant => "NON-PARTICIPANT",
			_ => "REQ-PARTICIPANT",
		};
		property.PartStat = attendee.PartStatus.PartStatus switch
		{
			StandardAttendeePartStatus.Accepted => "ACCEPTED",
			StandardAttendeePartStatus.Declined => "DECLINED",
			StandardAttendeePartStatus.Tentative => "TENTATIVE",
			StandardAttendeePartStatus.Delegated => "DELEGATED",
			StandardAttendeePartStatus.Completed => "COMPLETED",
			StandardAttendeePartStatus.InProcess => "IN-PROCESS",
			_ => "NEEDS-ACTION",
		};
		if (attendee.Rsvp)
			property.SetParameter("RSVP", "TRUE");
		if (attendee.SentBy != null)
			property.SentBy = attendee.SentBy;
		if (attendee.DelegatedTo.Length > 0)
			property.Parameters.Add(new Parameter("DELEGATED-TO", attendee.DelegatedTo.Select(u => u.OriginalString)));
		if (attendee.DelegatedFrom.Length > 0)
			property.Parameters.Add(new Parameter("DELEGATED-FROM", attendee.DelegatedFrom.Select(u => u.OriginalString)));
		return property;
	}

	/// <summary>
	/// Picks one of four forms, in this order: a date (yyyyMMdd with VALUE=DATE), UTC with a Z,
	/// floating with no suffix, or a zoned time converted to UTC. In the UTC branch, a Local-kind
	/// value is converted first, while other kinds are only relabelled as UTC.
	/// </summary>
	private static Property DateTimeProperty(string name, DateTime value, TimeZoneInfo? zone, bool date)
	{
		var parameters = new List<Parameter>();
		string text;
		if (date)
		{
			parameters.Add(new Parameter("VALUE", "DATE"));
			text = value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
		}
		else if (value.Kind == DateTimeKind.Utc || zone == null || zone.Id == TimeZoneInfo.Utc.Id)
		{
			text = DateTime.SpecifyKind(value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value, DateTimeKind.Utc).ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture);
		}
		else if (ReferenceEquals(zone, TimeZoneConvert.Floating) || zone.Id == TimeZoneConvert.Floating.Id)
		{
			text = value.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
		}
		else
		{
			// Written in UTC so that readers without the zone's definition read the same instant.
			text = TimeZoneConvert.ConvertTimeToUtc(value, zone).ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture);
		}
		return VObject.Properties.Property.Create(name, parameters, text);
	}

	/// <summary>
	/// Negative spans are clamped to zero. A whole number of days is written in days, so 2 days
	/// gives P2D. Anything else is truncated to whole minutes: 36 hours gives PT2160M, and 90
	/// seconds gives PT1M.
	/// </summary>
	private static string Duration(TimeSpan span)
	{
		if (span < TimeSpan.Zero)
			span = TimeSpan.Zero;
		if (span.TotalDays >= 1 && span.Ticks % TimeSpan.TicksPerDay == 0)
			return "P" + ((int)span.TotalDays).ToString(CultureInfo.InvariantCulture) + "D";
		return "PT" + ((int)span.TotalMinutes).ToString(CultureInfo.InvariantCulture) + "M";
	}

	/// <summary>
	/// The VEVENT (an event) or VTODO (a task) as an item not stored yet, with its UID, texts, times, status,
	/// organizer and attendees; null for other components.
	/// </summary>
	public static IScheduleObject? ToScheduleObject(ScheduleComponent component)
	{
		// Tasks read their end from DUE and events from DTEND.
		if (component is Todo)
		{
			var task = new Storage.Application.Task.TaskItem();
			Fill(task, component, "DUE");
			return task;
		}
		if (component is VObject.CalendarComponents.Event)
		{
			var evnt = new Storage.Application.Event.EventItem();
			Fill(evnt, component, "DTEND");
			// URL becomes the online meeting link only when it parses as an absolute URI.
			if (component.Properties.Find("URL") is { } url && Uri.TryCreate(url.RawValue.Trim(), UriKind.Absolute, out var uri))
				evnt.OnlineMeetingUri = uri;
			return evnt;
		}
		return null;
	}

	/// <summary>
	/// All changes sit between BeginUpdate and EndUpdate, so they form one batch. Texts fall back
	/// to empty and status to NeedsAction, while start, end, organizer and transparency keep their
	/// values when absent. Categories are added to the existing ones, but attendees are replaced.
	/// </summary>
	private static void Fill<T>(Storage.Application.Schedule.ScheduleItem<T> item, ScheduleComponent component, string endName) where T : Storage.Application.Schedule.ScheduleItem<T>
	{
		item.BeginUpdate();
		if (component.Uid is { } uid)
			item.SetComponentUid(uid);
		item.Summary = component.Summary ?? string.Empty;
		item.Description = component.Description ?? string.Empty;
		item.Location = component.Properties.Find<TextProperty>("LOCATION")?.Text ?? string.Empty;
		if (ReadTime(component.Properties.Find("DTSTART")) is { } start)
		{
			item.Start = start.Value;
			item.StartTimeZone = start.Zone;
		}
		if (ReadTime(component.Properties.Find(endName)) is { } end)
		{
			item.End = end.Value;
			item.EndTimeZone = end.Zone;
		}
		item.Status = (component.Properties.Find("STATUS")?.RawValue.Trim().ToUpperInvariant()) switch
		{
			"TENTATIVE" => ScheduleStatus.Tentative,
			"CANCELLED" => ScheduleStatus.Cancelled,
			"COMPLETED" => ScheduleStatus.Completed,
			"IN-PROCESS" => ScheduleStatus.InProcess,
			"CONFIRMED" => ScheduleStatus.Confirmed,
			_ => ScheduleStatus.NeedsAction,
		};
		// Only TRANSPARENT changes the value; OPAQUE or a missing TRANSP keeps what the item had.
		item.Transparency = component.Properties.Find("TRANSP")?.RawValue.Trim().ToUpperInvariant() == "TRANSPARENT" ? ScheduleTransparency.Transparent : item.Transparency;
		if (component.Properties.Find("CATEGORIES") is { } categories)
			item.CategoryNames.UnionWith(categories.RawValue.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0));
		if (component.Organizer is { } organizer)
		{
			item.OrganizerAddress = organizer.Address;
			item.OrganizerDisplayName = organizer.CommonName;
			item.OrganizerSentBy = organizer.SentBy;
		}
		// Cleared first so that filling from the same component twice does not duplicate
		// attendees.
		item.Attendees.Clear();
		foreach (var attendee in component.Attendees)
			item.Attendees.Add(ToAttendee(attendee));
		item.EndUpdate();
	}

	/// <summary>A time property's value and zone: a date or floating time has no zone, a UTC time the UTC zone.</summary>
	private static (DateTime Value, TimeZoneInfo? Zone)? ReadTime(Property? property)
	{
		// A missing property, or a time that reads as MinValue, gives null, and the caller then
		// leaves the item's time unchanged.
		if (property == null)
			return null;
		var time = new DateTimeProperty(property.Name, property.Parameters, property.RawValue);
		if (time.DateTime == DateTime.MinValue)
			return null;
		if (time.IsDate)
			return (time.DateTime, null);
		// DateTimeProperty gives zoned times in UTC; they are kept in UTC.
		return time.DateTime.Kind == DateTimeKind.Utc ? (time.DateTime, TimeZoneInfo.Utc) : (time.DateTime, TimeZoneConvert.Floating);
	}

	/// <summary>The attendee the ATTENDEE property names, with its type, role, participation status and delegations.</summary>
	public static Attendee.Attendee ToAttendee(VObject.CalendarProperties.Attendee property)
	{
		// A missing or unknown CUTYPE or ROLE falls back to Individual and RequiredParticipant.
		var type = (property.GetParameter("CUTYPE") ?? string.Empty).ToUpperInvariant() switch
		{
			"GROUP" => StandardAttendeeType.Group,
			"RESOURCE" => StandardAttendeeType.Resource,
			"ROOM" => StandardAttendeeType.Location,
			"UNKNOWN" => StandardAttendeeType.Unknown,
			_ => StandardAttendeeType.Individual,
		};
		var role = (property.Role ?? string.Empty).ToUpperInvariant() switch
		{
			"CHAIR" => StandardAttendeeRole.Chair,
			"OPT-PARTICIPANT" => StandardAttendeeRole.OptionalParticipant,
			"NON-PARTICIPANT" => StandardAttendeeRole.NonParticipant,
			_ => StandardAttendeeRole.RequiredParticipant,
		};
		// Collects every value of every parameter with this name, strips surrounding quotes and
		// keeps only absolute URIs; any other value is dropped without error.
		Uri[] Uris(string name) => property.Parameters.Where(p => p.Name == name).SelectMany(p => p.Values)
			.Select(v => Uri.TryCreate(v.Trim('"'), UriKind.Absolute, out var u) ? u : null).Where(u => u != null).ToArray()!;
		// RSVP counts only when it equals TRUE, in any letter case.
		return new Attendee.Attendee(property.CommonName, property.Address, new AttendeeType(type), new AttendeeRole(role), ToPartStatus(property.PartStat),
			string.Equals(property.GetParameter("RSVP"), "TRUE", StringComparison.OrdinalIgnoreCase), Uris("DELEGATED-TO"), Uris("DELEGATED-FROM"), property.SentBy);
	}

	/// <summary>
	/// A missing or unknown PARTSTAT means NeedsAction.
	/// </summary>
	private static AttendeePartStatus ToPartStatus(string? partStat) => new((partStat ?? string.Empty).ToUpperInvariant() switch
	{
		"ACCEPTED" => StandardAttendeePartStatus.Accepted,
		"DECLINED" => StandardAttendeePartStatus.Declined,
		"TENTATIVE" => StandardAttendeePartStatus.Tentative,
		"DELEGATED" => StandardAttendeePartStatus.Delegated,
		"COMPLETED" => StandardAttendeePartStatus.Completed,
		"IN-PROCESS" => StandardAttendeePartStatus.InProcess,
		_ => StandardAttendeePartStatus.NeedsAction,
	});

	/// <summary>The ATTENDEE property of an attendee (as written by <see cref="ToCalendar"/>).</summary>
	public static Property ToAttendeeProperty(Attendee.Attendee attendee) => ToProperty(attendee);
}
