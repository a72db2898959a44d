using ControlsResources = MailClient.Resources.UI.Controls_base;

namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// Reminders in words.
/// </summary>
public static class ReminderUtils
{
	/// <summary>
	/// When the reminder of an item fires: "Reminder 15 minutes before", "Reminder at the start".
	/// </summary>
	public static string ReminderInText(TimeSpan advance)
	{
		if (advance < TimeSpan.Zero)
			return ControlsResources.NoReminder;
		if (advance == TimeSpan.Zero)
			return ControlsResources.ReminderAtStart;
		return string.Format(ControlsResources.ReminderBefore, ComboBoxReminderAdvance.FormatAdvance(advance));
	}
}
