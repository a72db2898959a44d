namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

public class ControlPanelSwitcher : System.Windows.Forms.Panel
{
}
