/*
 * Holds six settable button colours with light defaults. DefaultColorTheme uses them unchanged for
 * ButtonColors and replaces some or all of them through object initializers for its caption and
 * highlighted buttons.
 */
using System.Drawing;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// Editable button colours, as a theme stores them.
/// </summary>
public class SerializableButtonColors : IButtonBaseColors
{
	public Color ButtonBackColor { get; set; } = Color.FromArgb(240, 240, 240);

	public Color ButtonTextColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color ButtonBorderColor { get; set; } = Color.FromArgb(200, 200, 200);

	public Color ButtonHoverBackColor { get; set; } = Color.FromArgb(229, 241, 251);

	public Color ButtonHoverTextColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color ButtonBorderHoverColor { get; set; } = Color.FromArgb(0, 120, 215);
}
