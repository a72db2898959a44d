using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.LoadingValueForEdit"/>: the value an editor starts with.
/// </summary>
public class DataGridLoadingValueForEditEventArgs : EventArgs
{
	public DataGridLoadingValueForEditEventArgs(DataGridColumn column, object? boundObject, Control control, object? value)
	{
		Column = column;
		BoundObject = boundObject;
		Control = control;
		Value = value;
	}

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The editor (a TextBox, or a DateTimePicker for dates).
	/// </summary>
	public Control Control { get; }

	/// <summary>
	/// The value shown in the editor; the handler may change it.
	/// </summary>
	public object? Value { get; set; }
}
