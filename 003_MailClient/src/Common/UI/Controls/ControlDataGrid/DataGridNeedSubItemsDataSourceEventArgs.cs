namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.NeedSubItemsDataSource"/>: the rows shown under an expanded row.
/// </summary>
public class DataGridNeedSubItemsDataSourceEventArgs : EventArgs
{
	public DataGridNeedSubItemsDataSourceEventArgs(object boundObject)
	{
		BoundObject = boundObject;
	}

	/// <summary>
	/// The expanded row object.
	/// </summary>
	public object BoundObject { get; }

	/// <summary>
	/// The sub-items; null shows none.
	/// </summary>
	public System.Collections.IList? DataSource { get; set; }
}
