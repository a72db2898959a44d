namespace MailClient.Common.UI.Controls.ControlToolStrip;

public class ControlToolStripUnderlinedButton : System.Windows.Forms.ToolStrip
{
}
