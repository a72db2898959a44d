namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.ValueChanged"/>: the user changed a value of a row object.
/// </summary>
public class DataGridValueChangedEventArgs : EventArgs
{
	public DataGridValueChangedEventArgs(int rowIndex, DataGridColumn? column, object? boundObject)
	{
		RowIndex = rowIndex;
		Column = column;
		BoundObject = boundObject;
	}

	/// <summary>
	/// The row, or -1 for a new item of the add-item row.
	/// </summary>
	public int RowIndex { get; }

	public DataGridColumn? Column { get; }

	public object? BoundObject { get; }
}
