namespace MailClient.UI.Controls;

public class CalendarScope
{
}
