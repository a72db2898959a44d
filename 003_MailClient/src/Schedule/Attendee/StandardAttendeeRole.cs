/*
 * Attendee roles, where RequiredParticipant is zero and so is the default.
 */
namespace MailClient.Schedule.Attendee;

/// <summary>The iCalendar ROLE values.</summary>
public enum StandardAttendeeRole
{
	RequiredParticipant,
	Chair,
	OptionalParticipant,
	NonParticipant,
	/// <summary>
	/// Three aliases of RequiredParticipant, all comparing equal to it.
	/// </summary>
	ReqParticipant = RequiredParticipant,
	RequestParticipant = RequiredParticipant,
	Required = RequiredParticipant
}
