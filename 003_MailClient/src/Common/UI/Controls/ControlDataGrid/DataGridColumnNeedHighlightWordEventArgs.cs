namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.ColumnNeedHighlightWord"/>: the words highlighted in the column's cells (those of a search).
/// </summary>
public class DataGridColumnNeedHighlightWordEventArgs : EventArgs
{
	public DataGridColumnNeedHighlightWordEventArgs(DataGridColumn column)
	{
		Column = column;
	}

	public DataGridColumn Column { get; }

	public IEnumerable<string>? HighlightWords { get; set; }
}
