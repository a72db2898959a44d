namespace MailClient.UI.Controls.ControlWidgetManager;

public class ControlWidgetManager : System.Windows.Forms.Control
{
}
