namespace MailClient.Schedule.Itip;

public enum Itip_base
{
	AttendeeReplyAcceptSubject,
	AttendeeReplyCompletedSubject,
	AttendeeReplyCounterSubject,
	AttendeeReplyDeclineSubject,
	AttendeeReplyInProcessSubject,
	AttendeeReplyRefreshSubject,
	AttendeeReplyTentativeSubject,
	CannotSendiMIPMessage,
	CannotSendiMIPMessageNoOutbox,
	OrganizerCancelSubject,
	OrganizerDeclineCounterSubject,
	OrganizerRequestSubject,
	OrganizerUpdateRequestSubject,
}
