using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlDataGrid.DataFlowTiles;

/// <summary>
/// Lays out the contents of a row of the multi-line view as tiles flowing along the row's lines
/// (see <see cref="DataGridMultiLineContentPosition"/>): on each line the right aligned tiles are
/// placed from the right edge, then the left aligned ones from the left edge; a tile without a
/// width takes the width of its content, the last left aligned one the rest of the line. The top
/// padding is the offset from the top of the line.
/// </summary>
public class MultilineLayout
{
	private readonly int lineHeight;
	private readonly float scale;

	/// <param name="lineHeight">Height of a line on screen.</param>
	/// <param name="scale">Screen pixels per unscaled pixel of the positions.</param>
	public MultilineLayout(int lineHeight, float scale)
	{
		this.lineHeight = lineHeight;
		this.scale = scale;
	}

	private int Scale(int value) => (int)Math.Round(value * scale);

	/// <param name="columns">The columns with a multi-line position.</param>
	/// <param name="rowBounds">The row's rectangle on screen.</param>
	/// <param name="contentWidth">The width on screen the content of a column needs.</param>
	public Dictionary<DataGridColumn, MultilineTile> Layout(IEnumerable<DataGridColumn> columns, Rectangle rowBounds, Func<DataGridColumn, int> contentWidth)
	{
		var result = new Dictionary<DataGridColumn, MultilineTile>();
		foreach (var line in columns.Where(c => c.MultiLineContentPosition != null).GroupBy(c => c.MultiLineContentPosition!.Row))
		{
			int lineTop = rowBounds.Top + line.Key * lineHeight;
			int right = rowBounds.Right;
			foreach (var column in line.Where(c => c.MultiLineContentPosition!.IsRightAligned).OrderBy(c => c.MultiLineContentPosition!.Order))
			{
				var position = column.MultiLineContentPosition!;
				var padding = position.Padding;
				int width = position.Width > 0 ? Scale(position.Width) : Math.Max(0, contentWidth(column));
				int outerRight = right;
				right -= Scale(padding.Right);
				width = Math.Max(0, Math.Min(width, right - rowBounds.Left));
				var bounds = new Rectangle(right - width, lineTop + Scale(padding.Top), width, Height(position));
				right -= width + Scale(padding.Left);
				result[column] = new MultilineTile(column, bounds, Rectangle.FromLTRB(right, bounds.Top, outerRight, bounds.Bottom));
			}

			var leftColumns = line.Where(c => !c.MultiLineContentPosition!.IsRightAligned).OrderBy(c => c.MultiLineContentPosition!.Order).ToList();
			int left = rowBounds.Left;
			for (int i = 0; i < leftColumns.Count; i++)
			{
				var column = leftColumns[i];
				var position = column.MultiLineContentPosition!;
				var padding = position.Padding;
				int outerLeft = left;
				left += Scale(padding.Left);
				int available = Math.Max(0, right - Scale(padding.Right) - left);
				int width;
				if (position.Width > 0)
					width = Scale(position.Width);
				else if (i == leftColumns.Count - 1)
					width = available;
				else
					width = Math.Min(available, Math.Max(0, contentWidth(column)));
				var bounds = new Rectangle(left, lineTop + Scale(padding.Top), width, Height(position));
				left += width + Scale(padding.Right);
				result[column] = new MultilineTile(column, bounds, Rectangle.FromLTRB(outerLeft, bounds.Top, left, bounds.Bottom));
			}
		}
		return result;
	}

	/// <summary>
	/// A fixed-width content wider than a line (a picture, an avatar) is as high as it is wide.
	/// </summary>
	private int Height(DataGridMultiLineContentPosition position)
	{
		int width = position.Width > 0 ? Scale(position.Width) : 0;
		return Math.Max(lineHeight, width);
	}
}
