namespace MailClient.UI.Controls.Calendar;

public static class BaseRecurrenceUtils
{
}
