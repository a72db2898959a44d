namespace MailClient.Common.UI.Themes.CalendarColors;

public interface ICalendarColors
{
}
