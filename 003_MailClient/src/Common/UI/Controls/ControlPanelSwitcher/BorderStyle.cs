namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// Which border a panel switcher draws around its tabs.
/// </summary>
public enum BorderStyle
{
	None,
	Bottom,
}
