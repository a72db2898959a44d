using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.UI.Controls.RightSpine;

namespace MailClient.ConversationView.DataGrid;

/// <summary>Asks whether and how a grid cell goes into editing.</summary>
public class DataGridCellNeedEditModeEventArgs : EventArgs
{
	public DataGridCellNeedEditModeEventArgs(DataGridColumn column, object? boundObject, EditModeEnterSource editSource, EditModeType editMode)
	{
		Column = column;
		BoundObject = boundObject;
		EditSource = editSource;
		EditMode = editMode;
	}

	public DataGridColumn Column { get; }

	/// <summary>The item of the cell's row; null for the row that adds a new item.</summary>
	public object? BoundObject { get; }

	/// <summary>What started the editing.</summary>
	public EditModeEnterSource EditSource { get; }

	/// <summary>How the cell is to be edited; the handler sets it.</summary>
	public EditModeType EditMode { get; set; }
}
