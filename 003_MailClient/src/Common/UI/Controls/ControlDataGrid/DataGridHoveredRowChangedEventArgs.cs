namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.HoveredRowChanged"/>.
/// </summary>
public class DataGridHoveredRowChangedEventArgs : EventArgs
{
	public DataGridHoveredRowChangedEventArgs(int oldHoveredRow, int hoveredRow)
	{
		OldHoveredRow = oldHoveredRow;
		HoveredRow = hoveredRow;
	}

	/// <summary>
	/// The row the mouse was over, or -1.
	/// </summary>
	public int OldHoveredRow { get; }

	/// <summary>
	/// The row the mouse is over, or -1.
	/// </summary>
	public int HoveredRow { get; }
}
