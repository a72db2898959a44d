namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Vertical position of a tool strip's More button.
/// </summary>
public enum MoreButtonAlignment
{
	Top,
	Middle,
	Bottom,
}
