namespace MailClient.UI.Controls.ToolStripMenuItems;

public class ToolStripSelectCategory : System.Windows.Forms.ToolStrip
{
}
