namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

public class ControlPanelToolStripTabSwitcher : System.Windows.Forms.ToolStrip
{
}
