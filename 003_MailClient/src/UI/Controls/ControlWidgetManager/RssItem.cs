namespace MailClient.UI.Controls.ControlWidgetManager;

public class RssItem
{
}
