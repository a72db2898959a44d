namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonContactFolders : System.Windows.Forms.ToolStripButton
{
}
