namespace MailClient.Schedule.Attendee;

public enum StandardAttendeeRole
{
	Chair,
	OptionalParticipant,
	ReqParticipant,
	RequestParticipant,
	Required,
	RequiredParticipant,
}
