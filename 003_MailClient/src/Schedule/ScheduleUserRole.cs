/*
 * Names the parts a user can play in a scheduled item.
 */
namespace MailClient.Schedule;

public enum ScheduleUserRole
{
	Attendee,
	Chair,
	Dummy,
	None,
	Observer,
	Organizer,
	Owner,
}
