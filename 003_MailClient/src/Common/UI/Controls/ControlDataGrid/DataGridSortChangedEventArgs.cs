/*
 * Carries the column whose sorting changed and its new SortOrder (Ascending, Descending or None);
 * neither can change after construction.
 */
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.SortChanged"/>.
/// </summary>
public class DataGridSortChangedEventArgs : EventArgs
{
	public DataGridSortChangedEventArgs(DataGridColumn column, SortOrder sortOrder)
	{
		Column = column;
		SortOrder = sortOrder;
	}

	public DataGridColumn Column { get; }

	public SortOrder SortOrder { get; }
}
