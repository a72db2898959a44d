namespace MailClient.Common.UI.Controls.ControlToolStrip;

public class ControlToolStripSeparator : System.Windows.Forms.ToolStripSeparator
{
}
