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
		if (scope == CalendarScope.All && item.ParentItem != null)
			item = item.ParentItem;
		calendar.Components.Add(ToComponent(item, scope));
		return calendar;
	}

	private static ScheduleComponent ToComponent(IScheduleObject item, CalendarScope scope)
	{
		ScheduleComponent component = item is Task.ITask ? new Todo() : new VObject.CalendarComponents.Event();
		component.Uid = item.Uid;
		var props = component.Properties;
		props.Add(DateTimeProperty("DTSTAMP", DateTime.UtcNow, TimeZoneInfo.Utc, false));
		if (item.Created != DateTime.MinValue)
			props.Add(DateTimeProperty("CREATED", item.Created.ToUniversalTime(), TimeZoneInfo.Utc, false));
		if (item.LastModified != DateTime.MinValue)
			props.Add(DateTimeProperty("LAST-MODIFIED", item.LastModified.ToUniversalTime(), TimeZoneInfo.Utc, false));

		bool allDay = item.IsAllDay();
		if (item.Start != DateTime.MinValue)
			props.Add(DateTimeProperty("DTSTART", item.Start, item.StartTimeZone, allDay));
		if (item.End != DateTime.MinValue && item.End != DateTime.MaxValue)
			props.Add(DateTimeProperty(item is Task.ITask ? "DUE" : "DTEND", item.End, item.EndTimeZone, allDay));
		if (scope == CalendarScope.Selected && item.RecurrenceId != DateTime.MinValue)
			props.Add(DateTimeProperty("RECURRENCE-ID", item.RecurrenceId, item.RecurrenceIdTimeZone, allDay));

		AddText(props, "SUMMARY", item.Summary);
		AddText(props, "DESCRIPTION", item.Description);
		AddText(props, "LOCATION", item.Location);
		if (item.CategoryNames.Count > 0)
			props.Add(new TextProperty("CATEGORIES", null, string.Join(",", item.CategoryNames.Select(TextProperty.Escape))));
		if (item.Class.Class is StandardScheduleClass.Public or StandardScheduleClass.Private or StandardScheduleClass.Confidential)
			props.Add(new TextProperty("CLASS", item.Class.Class.ToString().ToUpperInvariant()));
		if (item is not Task.ITask)
			props.Add(new TextProperty("TRANSP", item.Transparency == ScheduleTransparency.Transparent ? "TRANSPARENT" : "OPAQUE"));
		props.Add(new TextProperty("STATUS", StatusText(item)));

		if (item is Task.ITask task)
		{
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

		if (scope == CalendarScope.All && item.Recurrence is { } rule && rule.Frequency != RecurrenceFrequency.None)
		{
			props.Add(new Property("RRULE", null, rule.ToString()));
			foreach (var exception in rule.ExceptionRecurrenceIds)
				props.Add(DateTimeProperty("EXDATE", exception, item.StartTimeZone, allDay));
		}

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

	private static string StatusText(IScheduleObject item) => item.Status switch
	{
		ScheduleStatus.Tentative => "TENTATIVE",
		ScheduleStatus.Cancelled => "CANCELLED",
		ScheduleStatus.Completed => "COMPLETED",
		ScheduleStatus.InProcess => "IN-PROCESS",
		ScheduleStatus.NeedsAction => item is Task.ITask ? "NEEDS-ACTION" : "CONFIRMED",
		_ => item is Task.ITask ? "NEEDS-ACTION" : "CONFIRMED",
	};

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

	private static string Duration(TimeSpan span)
	{
		if (span < TimeSpan.Zero)
			span = TimeSpan.Zero;
		if (span.TotalDays >= 1 && span.Ticks % TimeSpan.TicksPerDay == 0)
			return "P" + ((int)span.TotalDays).ToString(CultureInfo.InvariantCulture) + "D";
		return "PT" + ((int)span.TotalMinutes).ToString(CultureInfo.InvariantCulture) + "M";
	}
}
