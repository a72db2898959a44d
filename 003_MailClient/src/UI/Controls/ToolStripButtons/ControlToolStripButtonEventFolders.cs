namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonEventFolders : System.Windows.Forms.ToolStripButton
{
}
