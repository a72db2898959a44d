namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonMenu : System.Windows.Forms.ToolStripButton
{
}
