using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.CellNeedForegroundColor"/>: the colour to draw the cell's text in.
/// </summary>
public class DataGridCellNeedColorEventArgs : EventArgs
{
	public DataGridCellNeedColorEventArgs(int rowIndex, DataGridColumn column, object? boundObject, Color color, Color backgroundColor)
	{
		RowIndex = rowIndex;
		Column = column;
		BoundObject = boundObject;
		Color = color;
		BackgroundColor = backgroundColor;
	}

	public int RowIndex { get; }

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The text colour; holds the grid's choice and takes the handler's.
	/// </summary>
	public Color Color { get; set; }

	/// <summary>
	/// The colour the cell's background is drawn in.
	/// </summary>
	public Color BackgroundColor { get; }
}
