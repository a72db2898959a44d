namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.SetPropertyError"/>: writing an edited value failed.
/// </summary>
public class DataGridSetPropertyErrorHandlerEventArgs : EventArgs
{
	public DataGridSetPropertyErrorHandlerEventArgs(DataGridColumn column, object? boundObject, Exception exception)
	{
		Column = column;
		BoundObject = boundObject;
		Exception = exception;
	}

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The failure, wrapping the exception of the property's setter as its inner exception.
	/// </summary>
	public Exception? Exception { get; }
}
