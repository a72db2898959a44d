namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

public class SwitchPanel : System.Windows.Forms.Panel
{
}
