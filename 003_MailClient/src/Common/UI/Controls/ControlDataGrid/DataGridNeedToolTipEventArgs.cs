namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.CellNeedToolTip"/>: the tool tip of a cell.
/// </summary>
public class DataGridNeedToolTipEventArgs : EventArgs
{
	public DataGridNeedToolTipEventArgs(int rowIndex, DataGridColumn column, object? boundObject, string text)
	{
		RowIndex = rowIndex;
		Column = column;
		BoundObject = boundObject;
		Text = text;
	}

	public int RowIndex { get; }

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The tool tip text; holds the grid's choice (the cut off text, or empty).
	/// </summary>
	public string Text { get; set; }

	/// <summary>
	/// What the grid shows: Show, Change, SetText, UseProvidedToolTipText and MultiLineText take
	/// <see cref="Text"/>, ColumnText the column's caption, CellTag the cell's text, Default and
	/// LeaveUnchanged the grid's choice (or a changed Text).
	/// </summary>
	public CustomToolTipAction Action { get; set; } = CustomToolTipAction.Default;
}
