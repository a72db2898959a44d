namespace MailClient.Schedule.Attendee;

/// <summary>The iCalendar CUTYPE values; a room is a Location.</summary>
public enum StandardAttendeeType
{
	Individual,
	Group,
	Resource,
	Location,
	Unknown
}
