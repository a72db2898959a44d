namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.NeedGroupTitle"/>: the caption of a group header.
/// </summary>
public class DataGridNeedGroupTitleEventArgs : EventArgs
{
	public DataGridNeedGroupTitleEventArgs(DataGridColumn? column, DataGridGroup group, string text)
	{
		Column = column;
		Group = group;
		Text = text;
	}

	/// <summary>
	/// The column the rows are grouped by; null when they are grouped by the grid's GroupBinding.
	/// </summary>
	public DataGridColumn? Column { get; }

	public DataGridGroup Group { get; }

	/// <summary>
	/// The caption; holds the grid's choice and takes the handler's.
	/// </summary>
	public string Text { get; set; }
}
