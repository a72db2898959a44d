using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.DrawCell"/>: the handler may draw the cell and set Handled; the row's background is already drawn.
/// </summary>
public class DrawDataGridCellEventArgs : EventArgs
{
	public DrawDataGridCellEventArgs(Graphics graphics, DataGridColumn column, object? boundObject, int rowIndex, Rectangle bounds, Rectangle clientBounds, Rectangle rowBounds, Brush backBrush, Font font, Color textColor, bool isSelected, IEnumerable<string>? highlightWords, Color highlightColor)
	{
		Graphics = graphics;
		Column = column;
		BoundObject = boundObject;
		RowIndex = rowIndex;
		Bounds = bounds;
		ClientBounds = clientBounds;
		RowBounds = rowBounds;
		BackBrush = backBrush;
		Font = font;
		TextColor = textColor;
		IsSelected = isSelected;
		HighlightWords = highlightWords;
		HighlightColor = highlightColor;
	}

	public Graphics Graphics { get; }

	public DataGridColumn Column { get; }

	public object? BoundObject { get; }

	public int RowIndex { get; }

	/// <summary>
	/// The cell's rectangle.
	/// </summary>
	public Rectangle Bounds { get; }

	/// <summary>
	/// The cell's rectangle without the column's cell spacing: where the content goes.
	/// </summary>
	public Rectangle ClientBounds { get; }

	public Rectangle RowBounds { get; }

	/// <summary>
	/// The brush of the row's background.
	/// </summary>
	public Brush BackBrush { get; }

	public Font Font { get; }

	public Color TextColor { get; }

	public bool IsSelected { get; }

	/// <summary>
	/// Words of a search to highlight in the text, or null.
	/// </summary>
	public IEnumerable<string>? HighlightWords { get; }

	public Color HighlightColor { get; }

	/// <summary>
	/// Set when the handler drew the cell.
	/// </summary>
	public bool Handled { get; set; }
}
