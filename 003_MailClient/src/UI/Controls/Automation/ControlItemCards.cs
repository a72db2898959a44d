namespace MailClient.UI.Controls.Automation;

public class ControlItemCards<T> : System.Windows.Forms.Control
{
}
