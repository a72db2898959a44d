using System.Drawing;

namespace MailClient.Common.UI.Themes.DataGridColors;

/// <summary>
/// Colours of a data grid's column header.
/// </summary>
public interface IDataGridHeaderColors
{
	Color Background { get; }

	Color Border { get; }

	Color FontColor { get; }

	Color SortArrowColor { get; }
}
