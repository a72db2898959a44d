namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of the events that ask for the text or image of a cell.
/// </summary>
public class DataGridCellNeedValueEventArgs : EventArgs
{
	public DataGridCellNeedValueEventArgs(int rowIndex, DataGridColumn column, object? boundObject, object? value)
	{
		RowIndex = rowIndex;
		Column = column;
		BoundObject = boundObject;
		Value = value;
	}

	/// <summary>
	/// The row, or -1 when the value is not asked for a shown row.
	/// </summary>
	public int RowIndex { get; }

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The value; holds the grid's choice and takes the handler's.
	/// </summary>
	public object? Value { get; set; }
}
