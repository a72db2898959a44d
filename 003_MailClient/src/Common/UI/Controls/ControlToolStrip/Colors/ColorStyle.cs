namespace MailClient.Common.UI.Controls.ControlToolStrip.Colors;

/// <summary>
/// How a tool strip button draws its background and border.
/// </summary>
public enum ColorStyle
{
	/// <summary>Background and border only while hovered or pressed.</summary>
	Default,
	/// <summary>Never a border.</summary>
	Flat,
	/// <summary>Always a border.</summary>
	Frame,
	/// <summary>Filled with the accent (highlight) color.</summary>
	Blue,
}
