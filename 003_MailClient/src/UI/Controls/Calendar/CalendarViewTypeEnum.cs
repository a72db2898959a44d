namespace MailClient.UI.Controls.Calendar;

public enum CalendarViewTypeEnum
{
	Day,
}
