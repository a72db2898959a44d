namespace MailClient.Schedule.Attendee;

public enum StandardAttendeeType
{
	Individual,
	Location,
}
