using System.ComponentModel;

namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// The panel that a panel switcher is about to activate; Cancel keeps the current one.
/// </summary>
public class PanelActivatingEventArgs : CancelEventArgs
{
	public PanelActivatingEventArgs(SwitchPanel panel)
	{
		Panel = panel;
	}

	public SwitchPanel Panel { get; }
}
