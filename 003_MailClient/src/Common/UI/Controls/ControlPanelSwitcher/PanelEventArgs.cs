namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// The panel that a panel switcher has activated.
/// </summary>
public class PanelEventArgs : EventArgs
{
	public PanelEventArgs(SwitchPanel panel)
	{
		Panel = panel;
	}

	public SwitchPanel Panel { get; }
}
