namespace MailClient.Common.UI.Controls.ControlTextBox;

/// <summary>
/// How the selectable blocks of a text box (addresses, links) look and react.
/// </summary>
public enum TextBlockStyle
{
	/// <summary>Like the text around them.</summary>
	Normal,
	/// <summary>Each in a rounded bubble.</summary>
	Bubble,
	/// <summary>Like the text around them; only a right click selects one as a whole.</summary>
	RightClickOnly,
}
