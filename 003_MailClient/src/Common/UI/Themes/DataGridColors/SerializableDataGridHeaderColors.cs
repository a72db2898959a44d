using System.Drawing;

namespace MailClient.Common.UI.Themes.DataGridColors;

/// <summary>
/// Editable grid header colours, as a theme stores them.
/// </summary>
public class SerializableDataGridHeaderColors : IDataGridHeaderColors
{
	public Color Background { get; set; } = Color.FromArgb(255, 255, 255);

	public Color Border { get; set; } = Color.FromArgb(225, 225, 225);

	public Color FontColor { get; set; } = Color.FromArgb(128, 128, 128);

	public Color SortArrowColor { get; set; } = Color.FromArgb(128, 128, 128);
}
