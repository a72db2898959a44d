/*
 * Chooses what a timespan form edits: meeting length, reminder advance or task reminder advance.
 */
namespace MailClient.UI.Forms
{
	public enum TimespanFormType
	{
		MeetingLength,
		ReminderAdvance,
		TaskReminderAdvance
	}
}
