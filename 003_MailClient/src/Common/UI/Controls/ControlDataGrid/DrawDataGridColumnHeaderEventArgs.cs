using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.DrawColumnHeader"/>: the handler may draw the header of the column and set Handled.
/// </summary>
public class DrawDataGridColumnHeaderEventArgs : EventArgs
{
	public DrawDataGridColumnHeaderEventArgs(Graphics graphics, DataGridColumn column, Rectangle bounds)
	{
		Graphics = graphics;
		Column = column;
		Bounds = bounds;
	}

	public Graphics Graphics { get; }

	public DataGridColumn Column { get; }

	public Rectangle Bounds { get; }

	public bool Handled { get; set; }
}
