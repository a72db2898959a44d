namespace MailClient.Common.UI.Controls.ControlToolStrip;

public class ToolStripItem : System.Windows.Forms.ToolStripItem
{
}
