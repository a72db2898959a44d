/*
 * Combinable bit flags: None is zero, each value one bit.
 */
namespace MailClient.Storage.Application.Schedule;

[Flags]
public enum ScheduleFlags
{
	None = 0,
	FromDifferentCalendar = 1,
	Shared = 2,
}
