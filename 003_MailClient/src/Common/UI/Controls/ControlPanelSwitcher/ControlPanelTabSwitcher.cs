namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

public class ControlPanelTabSwitcher : System.Windows.Forms.Panel
{
}
