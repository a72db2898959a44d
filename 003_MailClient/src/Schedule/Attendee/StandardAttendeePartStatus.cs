/*
 * Participation status values, numbered from zero in declaration order.
 */
namespace MailClient.Schedule.Attendee;

/// <summary>The iCalendar PARTSTAT values.</summary>
public enum StandardAttendeePartStatus
{
	NeedsAction,
	Accepted,
	Declined,
	Tentative,
	Delegated,
	Completed,
	InProcess,
	Unknown,
	/// <summary>
	/// These aliases share the values of Completed and InProcess.
	/// </summary>
	Complete = Completed,
	InProgress = InProcess
}
