namespace MailClient.UI.Controls.Calendar;

public class DragRecognizer
{
}
