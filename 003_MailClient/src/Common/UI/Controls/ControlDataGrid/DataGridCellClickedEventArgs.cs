using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of the click events of a cell of a <see cref="ControlDataGrid"/>.
/// </summary>
public class DataGridCellClickedEventArgs : EventArgs
{
	public DataGridCellClickedEventArgs(int rowIndex, DataGridColumn? column, object? boundObject, Rectangle bounds, Rectangle rowBounds, Point location, MouseButtons mouseButtons)
	{
		RowIndex = rowIndex;
		Column = column;
		BoundObject = boundObject;
		Bounds = bounds;
		RowBounds = rowBounds;
		Location = location;
		MouseButtons = mouseButtons;
	}

	public int RowIndex { get; }

	/// <summary>
	/// The clicked column; null outside the columns.
	/// </summary>
	public DataGridColumn? Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The cell's rectangle in the grid's client coordinates.
	/// </summary>
	public Rectangle Bounds { get; }

	/// <summary>
	/// The row's rectangle in the grid's client coordinates.
	/// </summary>
	public Rectangle RowBounds { get; }

	/// <summary>
	/// The clicked point relative to the cell's top left corner.
	/// </summary>
	public Point Location { get; }

	public MouseButtons MouseButtons { get; }
}
