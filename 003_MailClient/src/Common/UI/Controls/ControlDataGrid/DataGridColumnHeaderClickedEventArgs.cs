/*
 * Carries the clicked column header and the mouse button used, so handlers can tell a right click
 * from a left; both are fixed at construction.
 */
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.ColumnHeaderClicked"/>.
/// </summary>
public class DataGridColumnHeaderClickedEventArgs : EventArgs
{
	public DataGridColumnHeaderClickedEventArgs(DataGridColumn column, MouseButtons button)
	{
		Column = column;
		Button = button;
	}

	public DataGridColumn Column { get; }

	public MouseButtons Button { get; }
}
