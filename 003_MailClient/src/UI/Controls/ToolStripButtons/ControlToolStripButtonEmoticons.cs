namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonEmoticons : System.Windows.Forms.ToolStripButton
{
}
