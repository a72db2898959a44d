namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// Lengths of the calendar's time units.
/// </summary>
public static class TimeUtils
{
	public const int DayHours = 24;

	public const int HourMinutes = 60;

	public const int DayMinutes = DayHours * HourMinutes;
}
