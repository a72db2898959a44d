using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid.DataFlowTiles;

/// <summary>
/// The place of one column's content in a row of the multi-line view.
/// </summary>
public class MultilineTile
{
	public MultilineTile(DataGridColumn column, Rectangle bounds, Rectangle outerBounds)
	{
		Column = column;
		Bounds = bounds;
		OuterBounds = outerBounds;
	}

	public DataGridColumn Column { get; }

	/// <summary>
	/// The content's rectangle.
	/// </summary>
	public Rectangle Bounds { get; }

	/// <summary>
	/// The content's rectangle with the padding around it.
	/// </summary>
	public Rectangle OuterBounds { get; }
}
