namespace MailClient.Widget;

public class WidgetList
{
}
