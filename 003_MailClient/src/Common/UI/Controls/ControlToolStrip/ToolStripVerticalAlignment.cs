namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Vertical alignment of a tool strip's items.
/// </summary>
public enum ToolStripVerticalAlignment
{
	Top,
	Center,
	Bottom,
}
