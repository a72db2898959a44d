/*
 * Holds the eight card-list colours as settable properties with light-theme defaults.
 * DefaultColorTheme creates four of these with the defaults unchanged, and
 * SerializableColorTheme's copying and loading write these setters through reflection.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.ItemCardsColors;

/// <summary>
/// Editable card colours, as a theme stores them.
/// </summary>
public class SerializableItemCardsColors : IItemCardsColors
{
	public Color Background { get; set; } = Color.FromArgb(255, 255, 255);

	public Color CardsBackground { get; set; } = Color.FromArgb(255, 255, 255);

	public Color CardsBorder { get; set; } = Color.FromArgb(225, 225, 225);

	public Color CardsForeground { get; set; } = Color.FromArgb(32, 32, 32);

	public Color CardsHorizontalLine { get; set; } = Color.FromArgb(225, 225, 225);

	public Color CardsSelectedBackground { get; set; } = Color.FromArgb(229, 241, 251);

	/// <summary>
	/// The same blue (0, 120, 215) that DefaultColorTheme uses for its selection borders.
	/// </summary>
	public Color CardsSelectedBorder { get; set; } = Color.FromArgb(0, 120, 215);

	public Color CardsSelectedInactiveBackground { get; set; } = Color.FromArgb(240, 240, 240);
}
