namespace MailClient.UI.Controls.ControlWidgetManager;

public class RssFeed
{
}
