namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.RefreshMultilineContentPosition"/>, in unscaled pixels.
/// </summary>
public class DataGridRefreshMultilineContentPositionsEventArgs : EventArgs
{
	public DataGridRefreshMultilineContentPositionsEventArgs(int lineHeight, int horizontalMargin)
	{
		LineHeight = lineHeight;
		HorizontalMargin = horizontalMargin;
	}

	/// <summary>
	/// Height of one line of a row.
	/// </summary>
	public int LineHeight { get; }

	/// <summary>
	/// Space the grid keeps at the left of the rows (the check box column of the select mode),
	/// to add to the left paddings.
	/// </summary>
	public int HorizontalMargin { get; }
}
