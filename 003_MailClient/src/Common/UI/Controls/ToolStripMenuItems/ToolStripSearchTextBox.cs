namespace MailClient.Common.UI.Controls.ToolStripMenuItems;

public class ToolStripSearchTextBox : System.Windows.Forms.ToolStrip
{
}
