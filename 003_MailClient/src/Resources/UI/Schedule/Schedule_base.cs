namespace MailClient.Resources.UI.Schedule;

public enum Schedule_base
{
	ICalendarFile,
	StatusNeedsAction,
	StatusTentative,
}
