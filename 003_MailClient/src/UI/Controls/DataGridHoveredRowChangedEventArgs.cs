namespace MailClient.UI.Controls;

/// <summary>
/// The row under the mouse changed; -1 stands for no row.
/// </summary>
public class DataGridHoveredRowChangedEventArgs : EventArgs
{
	public DataGridHoveredRowChangedEventArgs(int oldHoveredRow, int hoveredRow)
	{
		OldHoveredRow = oldHoveredRow;
		HoveredRow = hoveredRow;
	}

	public int OldHoveredRow { get; }

	public int HoveredRow { get; }
}
