namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlMainToolStripButton : System.Windows.Forms.ToolStripButton
{
}
