using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.CellNeedWidth"/>: the width the content of a cell needs.
/// </summary>
public class DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs : EventArgs
{
	public DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs(DataGridColumn column, object? dataObject, Graphics graphics, int availableSpace, int preferredWidth)
	{
		Column = column;
		DataObject = dataObject;
		Graphics = graphics;
		AvailableSpace = availableSpace;
		PreferredWidth = preferredWidth;
	}

	public DataGridColumn Column { get; }

	/// <summary>
	/// The row object.
	/// </summary>
	public object? DataObject { get; }

	public Graphics Graphics { get; }

	/// <summary>
	/// The width of the row on screen.
	/// </summary>
	public int AvailableSpace { get; }

	/// <summary>
	/// The width on screen; holds the width of the cell's text and takes the handler's.
	/// </summary>
	public int PreferredWidth { get; set; }
}
