using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Where a column's content is drawn in the multi-line view of a <see cref="ControlDataGrid"/>.
/// A row is split into lines of the grid's line height. On its line the content is placed by its
/// order: left aligned contents from the left edge in ascending order, right aligned ones from the
/// right edge in ascending order. A width of 0 takes the space the text needs, the last left
/// aligned content takes what remains. The padding is in unscaled pixels: left and right are gaps
/// beside the content, top is the offset from the top of its line.
/// </summary>
public class DataGridMultiLineContentPosition
{
	public DataGridMultiLineContentPosition(int row, int order, int width, Padding padding, bool isRightAligned, Color forceColor, TextFormatFlags customTextFlags)
	{
		Row = row;
		Order = order;
		Width = width;
		Padding = padding;
		IsRightAligned = isRightAligned;
		ForceColor = forceColor;
		TextFlags = customTextFlags;
	}

	public DataGridMultiLineContentPosition(int lineIndex, int lineCount, int width, Padding padding, bool isRightAligned, Color forceColor)
		: this(lineIndex, lineCount, width, padding, isRightAligned, forceColor, TextFormatFlags.Default)
	{
	}

	public DataGridMultiLineContentPosition(int lineIndex, int offset, int width, Padding margin, bool? alignRight, Color color, TextFormatFlags textFormatFlags)
		: this(lineIndex, offset, width, margin, alignRight ?? false, color, textFormatFlags)
	{
	}

	/// <summary>
	/// The line of the row (0 is the first).
	/// </summary>
	public int Row { get; }

	/// <summary>
	/// The place among the contents of the same line and side.
	/// </summary>
	public int Order { get; }

	/// <summary>
	/// Unscaled width; 0 sizes the content by its text.
	/// </summary>
	public int Width { get; }

	public Padding Padding { get; }

	public bool IsRightAligned { get; }

	/// <summary>
	/// The text colour of the content; Color.Empty keeps the row's colour.
	/// </summary>
	public Color ForceColor { get; }

	public TextFormatFlags TextFlags { get; }
}
