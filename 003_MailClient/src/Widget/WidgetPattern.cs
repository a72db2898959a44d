namespace MailClient.Widget;

public class WidgetPattern
{
}
