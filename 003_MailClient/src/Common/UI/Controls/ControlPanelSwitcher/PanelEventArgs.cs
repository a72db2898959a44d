namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

public class PanelEventArgs : EventArgs
{
}
