namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Horizontal alignment of a tool strip's items.
/// </summary>
public enum ToolStripAlignment
{
	Left,
	Center,
	Right,
}
