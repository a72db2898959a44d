namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonCategory : System.Windows.Forms.ToolStripButton
{
}
