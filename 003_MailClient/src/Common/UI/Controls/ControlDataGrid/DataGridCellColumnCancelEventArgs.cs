namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of the events that let the owner refuse an operation on a column (sorting by it, moving it).
/// </summary>
public class DataGridCellColumnCancelEventArgs : System.ComponentModel.CancelEventArgs
{
	public DataGridCellColumnCancelEventArgs(DataGridColumn? column)
	{
		Column = column;
	}

	public DataGridColumn? Column { get; }
}
