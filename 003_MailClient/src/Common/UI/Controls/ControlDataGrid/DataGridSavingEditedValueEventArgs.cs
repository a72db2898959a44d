namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.SavingEditedValue"/>: an edited value is about to be written to the row object.
/// </summary>
public class DataGridSavingEditedValueEventArgs : EventArgs
{
	public DataGridSavingEditedValueEventArgs(DataGridColumn? column, object? boundObject, object? value)
	{
		Column = column;
		BoundObject = boundObject;
		Value = value;
	}

	public DataGridColumn? Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The value to write; the handler may change it.
	/// </summary>
	public object? Value { get; set; }

	/// <summary>
	/// Set when the handler stored the value itself.
	/// </summary>
	public bool Handled { get; set; }
}
