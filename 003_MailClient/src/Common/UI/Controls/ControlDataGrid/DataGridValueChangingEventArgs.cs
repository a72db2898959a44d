namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.ValueChanging"/>: the user is about to change a value of a row object; the handler may cancel it.
/// </summary>
public class DataGridValueChangingEventArgs : System.ComponentModel.CancelEventArgs
{
	public DataGridValueChangingEventArgs(DataGridColumn? column, object? boundObject)
	{
		Column = column;
		BoundObject = boundObject;
	}

	public DataGridColumn? Column { get; }

	public object? BoundObject { get; }
}
