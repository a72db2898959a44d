namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.CellNeedEditMode"/>: whether and how a cell is edited.
/// </summary>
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

	/// <summary>
	/// The row object, or null for the add-item row.
	/// </summary>
	public object? BoundObject { get; }

	public EditModeEnterSource EditSource { get; }

	/// <summary>
	/// The column's edit mode; the handler may change it (None and the read-only modes refuse).
	/// </summary>
	public EditModeType EditMode { get; set; }
}
