/*
 * Holds a single value, None; no other conversion option exists.
 */
namespace MailClient.UI.Schedule;

public enum ScheduleConvertOptions
{
	None,
}
