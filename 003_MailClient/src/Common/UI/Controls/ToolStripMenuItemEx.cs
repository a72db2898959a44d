namespace MailClient.Common.UI.Controls;

public class ToolStripMenuItemEx : System.Windows.Forms.ToolStripMenuItem
{
}
