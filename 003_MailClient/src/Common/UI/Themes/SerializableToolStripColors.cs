/*
 * Holds the tool strip colours a theme stores, with initializers giving defaults so that a new
 * instance is already a complete colour set. Each button colour property is typed by its interface
 * but marked with SerializeAsType, so the concrete SerializableButtonColors is what gets stored
 * and what the theme editor lists properties for.
 */
using System.Drawing;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// Editable tool strip colours, as a theme stores them.
/// </summary>
public class SerializableToolStripColors : IToolStripColors
{
	[SerializeAsType(typeof(SerializableButtonColors))]
	public IButtonBaseColors ButtonColors { get; set; } = new SerializableButtonColors
	{
		ButtonBackColor = Color.Transparent,
		ButtonBorderColor = Color.Transparent,
	};

	/// <summary>
	/// Highlighted buttons have a filled background and a separate hover shade, and their borders
	/// match the fill in both states.
	/// </summary>
	[SerializeAsType(typeof(SerializableButtonColors))]
	public IButtonBaseColors HighlightedButtonColors { get; set; } = new SerializableButtonColors
	{
		ButtonBackColor = Color.FromArgb(0, 120, 215),
		ButtonTextColor = Color.White,
		ButtonBorderColor = Color.FromArgb(0, 120, 215),
		ButtonHoverBackColor = Color.FromArgb(16, 110, 190),
		ButtonHoverTextColor = Color.White,
		ButtonBorderHoverColor = Color.FromArgb(16, 110, 190),
	};

	/// <summary>
	/// Underlined buttons stay transparent even on hover, and only the hover border gets a colour.
	/// </summary>
	[SerializeAsType(typeof(SerializableButtonColors))]
	public IButtonBaseColors UnderlinedButtonColors { get; set; } = new SerializableButtonColors
	{
		ButtonBackColor = Color.Transparent,
		ButtonBorderColor = Color.Transparent,
		ButtonHoverBackColor = Color.Transparent,
		ButtonBorderHoverColor = Color.FromArgb(0, 120, 215),
	};

	public Color SeparatorColor { get; set; } = Color.FromArgb(225, 225, 225);
}
