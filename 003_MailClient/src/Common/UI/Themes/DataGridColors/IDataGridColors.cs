/*
 * Read-only colours for a data grid's rows, selection states and group headings. CommonThemeSetter
 * uses Background and FontColor as the grid control's own colours.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.DataGridColors;

/// <summary>
/// Colours of a data grid's rows and groups.
/// </summary>
public interface IDataGridColors
{
	Color AddItemLineColor { get; }

	Color AddItemLineForeColor { get; }

	Color Background { get; }

	Color FocusedItemBackground { get; }

	Color FontColor { get; }

	Color GridLines { get; }

	Color GroupsBackground { get; }

	Color GroupsFontColor { get; }

	Color GroupsLine { get; }

	Color OddItemBackground { get; }

	Color SelectedInactiveItemBackground { get; }

	Color SelectedInactiveItemFontColor { get; }

	Color SelectedItemBackground { get; }

	Color SelectedItemFontColor { get; }
}
