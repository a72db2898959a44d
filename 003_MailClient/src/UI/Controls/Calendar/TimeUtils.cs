namespace MailClient.UI.Controls.Calendar;

public enum TimeUtils
{
	DayHours,
	DayMinutes,
	HourMinutes,
}
