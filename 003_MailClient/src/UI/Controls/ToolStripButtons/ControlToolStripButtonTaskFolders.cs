namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonTaskFolders : System.Windows.Forms.ToolStripButton
{
}
