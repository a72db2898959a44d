namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.RowSwipeStart"/>: a swipe over a row begins; the handler cancels it or sets what it will do.
/// </summary>
public class DataGridRowSwipeEventArgs : System.ComponentModel.CancelEventArgs
{
	public DataGridRowSwipeEventArgs(object? boundObject, ControlDataGrid.RowSwipeDirection swipeDirection)
	{
		BoundObject = boundObject;
		SwipeDirection = swipeDirection;
	}

	/// <summary>
	/// The swiped row object, or the <see cref="DataGridGroup"/> of a swiped group header.
	/// </summary>
	public object? BoundObject { get; }

	public ControlDataGrid.RowSwipeDirection SwipeDirection { get; }

	/// <summary>
	/// Handed to RowSwipeActionPerformed when the swipe is completed.
	/// </summary>
	public object? ActionTag { get; set; }
}
