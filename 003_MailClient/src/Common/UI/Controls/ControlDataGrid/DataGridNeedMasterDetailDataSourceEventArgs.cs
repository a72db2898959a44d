namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.NeedMasterDetailDataSource"/>: the handler fills the drop-down grid of a master-detail cell, or cancels the drop-down.
/// </summary>
public class DataGridNeedMasterDetailDataSourceEventArgs : System.ComponentModel.CancelEventArgs
{
	public DataGridNeedMasterDetailDataSourceEventArgs(DataGridColumn column, object? boundObject, ControlDataGrid masterDetailDataGrid)
	{
		Column = column;
		BoundObject = boundObject;
		MasterDetailDataGrid = masterDetailDataGrid;
	}

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	/// <summary>
	/// The grid shown in the drop-down; the handler calls its SetDataSource.
	/// </summary>
	public ControlDataGrid MasterDetailDataGrid { get; }

	/// <summary>
	/// Set to show no drop-down.
	/// </summary>
	public bool CancelDropDown { get; set; }
}
