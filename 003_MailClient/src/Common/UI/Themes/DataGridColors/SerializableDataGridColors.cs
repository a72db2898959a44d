/*
 * Settable grid colours with light defaults, used to store a theme. Each default is opaque,
 * because FromArgb is given only red, green and blue.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.DataGridColors;

/// <summary>
/// Editable grid colours, as a theme stores them.
/// </summary>
public class SerializableDataGridColors : IDataGridColors
{
	/// <summary>
	/// Defaults to the same grey as OddItemBackground (250,250,250).
	/// </summary>
	public Color AddItemLineColor { get; set; } = Color.FromArgb(250, 250, 250);

	public Color AddItemLineForeColor { get; set; } = Color.FromArgb(128, 128, 128);

	public Color Background { get; set; } = Color.FromArgb(255, 255, 255);

	/// <summary>
	/// The focused row (229,241,251) defaults lighter than the selected row (204,228,247).
	/// </summary>
	public Color FocusedItemBackground { get; set; } = Color.FromArgb(229, 241, 251);

	public Color FontColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color GridLines { get; set; } = Color.FromArgb(240, 240, 240);

	public Color GroupsBackground { get; set; } = Color.FromArgb(255, 255, 255);

	/// <summary>
	/// Group headings default to the accent blue 0,120,215 used in the calendar defaults.
	/// </summary>
	public Color GroupsFontColor { get; set; } = Color.FromArgb(0, 120, 215);

	public Color GroupsLine { get; set; } = Color.FromArgb(225, 225, 225);

	public Color OddItemBackground { get; set; } = Color.FromArgb(250, 250, 250);

	public Color SelectedInactiveItemBackground { get; set; } = Color.FromArgb(235, 235, 235);

	public Color SelectedInactiveItemFontColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color SelectedItemBackground { get; set; } = Color.FromArgb(204, 228, 247);

	public Color SelectedItemFontColor { get; set; } = Color.FromArgb(32, 32, 32);
}
