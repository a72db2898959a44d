namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonPasteOptions : System.Windows.Forms.ToolStripButton
{
}
