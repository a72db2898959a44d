namespace MailClient.UI.Controls.Calendar.Automation;

public class CalendarDayAutomationProvider
{
}
