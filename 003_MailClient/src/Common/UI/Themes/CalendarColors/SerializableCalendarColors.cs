namespace MailClient.Common.UI.Themes.CalendarColors;

public class SerializableCalendarColors : ICalendarColors
{
}
