namespace MailClient.Schedule.Attendee;

public enum StandardAttendeePartStatus
{
	Accepted,
	Complete,
	Completed,
	Declined,
	InProcess,
	InProgress,
	NeedsAction,
	Tentative,
	Unknown,
}
