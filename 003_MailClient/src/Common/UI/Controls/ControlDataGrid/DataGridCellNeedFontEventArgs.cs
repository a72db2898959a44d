using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.CellNeedFont"/>: the font to draw the cell's text in.
/// </summary>
public class DataGridCellNeedFontEventArgs : EventArgs
{
	public DataGridCellNeedFontEventArgs(int rowIndex, DataGridColumn column, object? boundObject, Font font)
	{
		RowIndex = rowIndex;
		Column = column;
		BoundObject = boundObject;
		Font = font;
	}

	public int RowIndex { get; }

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The font; holds the grid's choice and takes the handler's. The grid does not dispose it.
	/// </summary>
	public Font Font { get; set; }
}
