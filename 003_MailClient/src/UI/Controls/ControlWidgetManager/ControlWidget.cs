namespace MailClient.UI.Controls.ControlWidgetManager;

public class ControlWidget : System.Windows.Forms.Control
{
}
