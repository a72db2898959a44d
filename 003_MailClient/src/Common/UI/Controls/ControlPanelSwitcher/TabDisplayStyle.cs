namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// How the tabs of a tab switcher are sized.
/// </summary>
public enum TabDisplayStyle
{
	/// <summary>Each tab as wide as its text.</summary>
	FitText,
	/// <summary>All tabs of the tab size (or of the widest text).</summary>
	FixedSize,
}
