namespace MailClient.Common.UI.Controls.DateTimePicker;

public class DateTimePicker
{
}
