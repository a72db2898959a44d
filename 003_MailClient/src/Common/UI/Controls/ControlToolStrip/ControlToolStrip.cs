namespace MailClient.Common.UI.Controls.ControlToolStrip;

public class ControlToolStrip : System.Windows.Forms.ToolStrip
{
}
