using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;

namespace MailClient.Storage.Application.Event;

/// <summary>
/// Asks for the value that an editor control of a grid cell starts with.
/// </summary>
public class DataGridLoadingValueForEditEventArgs : EventArgs
{
	public DataGridLoadingValueForEditEventArgs(object boundObject, DataGridColumn column, Control control, object? value)
	{
		BoundObject = boundObject;
		Column = column;
		Control = control;
		Value = value;
	}

	public object BoundObject { get; }

	public DataGridColumn Column { get; }

	public Control Control { get; }

	public object? Value { get; set; }
}
