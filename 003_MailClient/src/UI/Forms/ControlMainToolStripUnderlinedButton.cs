namespace MailClient.UI.Forms;

public class ControlMainToolStripUnderlinedButton : System.Windows.Forms.ToolStrip
{
}
