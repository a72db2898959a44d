namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

public class PanelActivatingEventArgs : EventArgs
{
}
