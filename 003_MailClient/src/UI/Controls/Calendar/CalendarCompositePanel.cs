namespace MailClient.UI.Controls.Calendar;

public class CalendarCompositePanel
{
}
