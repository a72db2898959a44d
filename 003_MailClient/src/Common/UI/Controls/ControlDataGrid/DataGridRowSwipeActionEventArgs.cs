namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.RowSwipeActionPerformed"/>: a swipe over a row (or group header) was completed.
/// </summary>
public class DataGridRowSwipeActionEventArgs : EventArgs
{
	public DataGridRowSwipeActionEventArgs(object? boundObject, object? actionTag)
	{
		BoundObject = boundObject;
		ActionTag = actionTag;
	}

	/// <summary>
	/// The swiped row object, or the <see cref="DataGridGroup"/> of a swiped group header.
	/// </summary>
	public object? BoundObject { get; }

	/// <summary>
	/// What the RowSwipeStart handler put in its ActionTag.
	/// </summary>
	public object? ActionTag { get; }
}
