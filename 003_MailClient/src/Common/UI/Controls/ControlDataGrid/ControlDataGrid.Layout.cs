using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid.DataFlowTiles;
using MailClient.Common.UI.Controls.ControlDataGrid.Providers;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

public partial class ControlDataGrid
{
	private VScrollBar vScroll = null!;
	private HScrollBar hScroll = null!;
	private bool showVScroll;
	private bool showHScroll;
	private int columnsWidth;
	private bool inMultilineRefresh;

	#region Scaling

	/// <summary>
	/// Screen pixels per unscaled pixel (1 at 96 dpi).
	/// </summary>
	private float ScaleFactor => MeasureUtils.ScreenScale;

	private int Scale(int value) => value == int.MaxValue ? value : (int)Math.Round(value * ScaleFactor);

	private Padding Scale(Padding padding) => new Padding(Scale(padding.Left), Scale(padding.Top), Scale(padding.Right), Scale(padding.Bottom));

	private int Unscale(int value) => (int)Math.Round(value / ScaleFactor);

	protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
	{
		base.ScaleControl(factor, specified);
		RequestRebuild();
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		DisposePaintResources();
		RequestRebuild();
	}

	#endregion

	#region Heights

	private int SingleLineRowHeight() => Font.Height + Scale(6);

	private int MultilineLineCount()
	{
		int lineCount = 1;
		foreach (var column in Columns)
		{
			if (column.MultiLineContentPosition != null)
				lineCount = Math.Max(lineCount, column.MultiLineContentPosition.Row + 1);
		}
		return Math.Max(2, lineCount);
	}

	private int MultilineRowHeightUnscaled() => MultilineLineCount() * MultilineLineHeight + 2 * multilineVerticalMargin;

	/// <summary>
	/// Height of the column header on screen; 0 when it is hidden.
	/// </summary>
	private int HeaderHeight => showColumnHeader && !multiLine && Columns.Count > 0 ? Font.Height + Scale(8) : 0;

	/// <summary>
	/// Width of the select mode's check box column on screen; 0 outside the select mode.
	/// </summary>
	private int SelectColumnDisplayWidth => inSelectMode ? Scale(selectColumnWidth) : 0;

	#endregion

	#region Layout

	private void InitializeScrollBars()
	{
		vScroll = new VScrollBar { Visible = false, TabStop = false };
		hScroll = new HScrollBar { Visible = false, TabStop = false };
		vScroll.ValueChanged += (_, _) => OnScrolled();
		hScroll.ValueChanged += (_, _) => OnScrolled();
		Controls.Add(vScroll);
		Controls.Add(hScroll);
	}

	protected override void OnLayout(LayoutEventArgs e)
	{
		base.OnLayout(e);
		PerformGridLayout();
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		PerformGridLayout();
	}

	/// <summary>
	/// The area the rows are drawn in: the client area less the header and the scroll bars.
	/// </summary>
	private Rectangle RowsArea
	{
		get
		{
			var client = ClientRectangle;
			int top = HeaderHeight;
			int right = showVScroll ? client.Width - SystemInformation.VerticalScrollBarWidth : client.Width;
			int bottom = showHScroll ? client.Height - SystemInformation.HorizontalScrollBarHeight : client.Height;
			return new Rectangle(0, top, Math.Max(0, right), Math.Max(0, bottom - top));
		}
	}

	/// <summary>
	/// Lays out the columns, the multi-line contents and the scroll bars for the current size.
	/// </summary>
	private void PerformGridLayout()
	{
		if (vScroll == null)
			return;
		layoutPending = false;
		var client = ClientRectangle;
		if (client.Width <= 0 || client.Height <= 0)
			return;

		if (multiLine)
			RefreshMultilinePositions();

		bool allowV = scrollBars is ScrollBars.Vertical or ScrollBars.Both;
		bool allowH = scrollBars is ScrollBars.Horizontal or ScrollBars.Both;
		int header = HeaderHeight;

		// The vertical bar takes width from the columns, which may bring the horizontal bar, which
		// takes height from the rows: two passes settle both.
		bool needV = false, needH = false;
		for (int pass = 0; pass < 2; pass++)
		{
			int width = client.Width - (needV ? SystemInformation.VerticalScrollBarWidth : 0);
			LayoutColumns(width);
			needH = allowH && !multiLine && !automaticallyResizeColumnsToFit && columnsWidth > width;
			int height = client.Height - header - (needH ? SystemInformation.HorizontalScrollBarHeight : 0);
			needV = allowV && contentHeight > height;
		}

		int rowsWidth = client.Width - (needV ? SystemInformation.VerticalScrollBarWidth : 0);
		int rowsHeight = client.Height - header - (needH ? SystemInformation.HorizontalScrollBarHeight : 0);
		LayoutColumns(rowsWidth);

		vScroll.SetBounds(client.Width - SystemInformation.VerticalScrollBarWidth, header, SystemInformation.VerticalScrollBarWidth, Math.Max(0, rowsHeight));
		showVScroll = needV;
		vScroll.Visible = needV;
		vScroll.Minimum = 0;
		vScroll.SmallChange = Math.Max(1, CurrentRowHeight);
		vScroll.LargeChange = Math.Max(1, rowsHeight);
		vScroll.Maximum = Math.Max(0, contentHeight - 1);
		if (!needV)
			vScroll.Value = 0;
		else if (vScroll.Value > MaxScrollValue(vScroll))
			vScroll.Value = MaxScrollValue(vScroll);

		hScroll.SetBounds(0, client.Height - SystemInformation.HorizontalScrollBarHeight, Math.Max(0, rowsWidth), SystemInformation.HorizontalScrollBarHeight);
		showHScroll = needH;
		hScroll.Visible = needH;
		hScroll.Minimum = 0;
		hScroll.SmallChange = Scale(20);
		hScroll.LargeChange = Math.Max(1, rowsWidth);
		hScroll.Maximum = Math.Max(0, columnsWidth - 1);
		if (!needH)
			hScroll.Value = 0;
		else if (hScroll.Value > MaxScrollValue(hScroll))
			hScroll.Value = MaxScrollValue(hScroll);
	}

	private static int MaxScrollValue(ScrollBar bar) => Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);

	/// <summary>
	/// Sets the screen widths and left edges of the columns for the available width.
	/// </summary>
	private void LayoutColumns(int availableWidth)
	{
		int left = SelectColumnDisplayWidth;
		availableWidth = Math.Max(0, availableWidth - left);
		var widths = new int[Columns.Count];
		int fixedSum = 0, flexibleSum = 0, fillCount = 0;
		for (int i = 0; i < Columns.Count; i++)
		{
			var column = Columns[i];
			int width;
			if (column.Width == int.MaxValue)
			{
				width = 0;
				fillCount++;
			}
			else if (column.Width < 0)
			{
				width = 0;
			}
			else if (column.Width == 0)
			{
				width = MeasureColumnContent(column);
			}
			else
			{
				width = Scale(automaticallyResizeColumnsToFit && column.PreferredWidth > 0 ? column.PreferredWidth : column.Width);
			}
			widths[i] = width;
			if (column.UseFixedWidth || column.Width == 0)
				fixedSum += width;
			else
				flexibleSum += width;
		}

		int remaining = availableWidth - fixedSum - flexibleSum;
		if (automaticallyResizeColumnsToFit && fillCount == 0 && flexibleSum > 0)
		{
			// The flexible columns share the difference in proportion to their widths.
			int target = Math.Max(0, availableWidth - fixedSum);
			int given = 0, last = -1;
			for (int i = 0; i < widths.Length; i++)
			{
				var column = Columns[i];
				if (column.UseFixedWidth || column.Width <= 0 || column.Width == int.MaxValue)
					continue;
				widths[i] = (int)((long)widths[i] * target / flexibleSum);
				given += widths[i];
				last = i;
			}
			if (last >= 0)
				widths[last] += target - given;
		}
		else if (fillCount > 0)
		{
			int share = Math.Max(Scale(20), remaining / fillCount);
			for (int i = 0; i < widths.Length; i++)
			{
				if (Columns[i].Width == int.MaxValue)
					widths[i] = share;
			}
		}

		for (int i = 0; i < Columns.Count; i++)
		{
			Columns[i].DisplayLeft = left;
			Columns[i].DisplayWidth = widths[i];
			left += widths[i];
		}
		columnsWidth = left;

		foreach (var column in SubItemsColumns)
		{
			var main = Columns.FirstOrDefault(c => c.Name == column.Name);
			column.DisplayLeft = main?.DisplayLeft ?? 0;
			column.DisplayWidth = main?.DisplayWidth ?? (column.Width > 0 && column.Width != int.MaxValue ? Scale(column.Width) : 0);
		}
	}

	/// <summary>
	/// The width a column sized by its content (width 0) needs for the header and the visible
	/// rows.
	/// </summary>
	private int MeasureColumnContent(DataGridColumn column)
	{
		var spacing = Scale(column.CellSpacing);
		int width = showColumnHeader ? MeasureUtils.MeasureLineWidth(column.Text ?? string.Empty, Font) : 0;
		int count = Math.Min(rows.Count, 200);
		for (int i = 0; i < count; i++)
		{
			var text = GetCellText(column, rows[i], i);
			width = Math.Max(width, MeasureUtils.MeasureLineWidth(text, Font));
		}
		return width + spacing.Horizontal + Scale(4);
	}

	/// <summary>
	/// Asks the owner for the multi-line positions of the columns, with the current line height.
	/// </summary>
	private void RefreshMultilinePositions()
	{
		if (RefreshMultilineContentPosition == null)
			return;
		int before = MultilineLineCount();
		inMultilineRefresh = true;
		try
		{
			RefreshMultilineContentPosition(this, new DataGridRefreshMultilineContentPositionsEventArgs(MultilineLineHeight, Unscale(SelectColumnDisplayWidth)));
			if (MultilineLineCount() != before)
			{
				// The positions changed the number of lines and so the row height the owner
				// computes them from: once more with the new height.
				RefreshMultilineContentPosition(this, new DataGridRefreshMultilineContentPositionsEventArgs(MultilineLineHeight, Unscale(SelectColumnDisplayWidth)));
				BuildLines();
			}
		}
		finally
		{
			inMultilineRefresh = false;
		}
	}

	#endregion

	#region Scrolling

	private int ScrollY => showVScroll ? vScroll.Value : 0;

	private int ScrollX => showHScroll ? hScroll.Value : 0;

	private void ScrollTo(int y)
	{
		if (!showVScroll)
			return;
		vScroll.Value = Math.Max(0, Math.Min(MaxScrollValue(vScroll), y));
	}

	private void OnScrolled()
	{
		HideToolTip();
		if (editor != null)
			PositionEditor();
		Invalidate();
	}

	protected override void OnMouseWheel(MouseEventArgs e)
	{
		base.OnMouseWheel(e);
		if (!showVScroll)
			return;
		int lines = SystemInformation.MouseWheelScrollLines;
		int delta = -e.Delta * Math.Max(1, lines) * CurrentRowHeight / 120 / Math.Max(1, multiLine ? lines : 1);
		ScrollTo(vScroll.Value + delta);
	}

	/// <summary>
	/// Scrolls the focused row into view.
	/// </summary>
	public void EnsureVisible()
	{
		if (focusedRow >= 0)
			EnsureRowVisible(focusedRow);
	}

	private void EnsureRowVisible(int row)
	{
		if (!lineOfRow.TryGetValue(row, out var line))
		{
			// The row is in a collapsed group: open it.
			if (GetGroupForRowIndex(row) is { Collapsed: true } group)
			{
				SetGroupCollapsed(group, false);
				if (!lineOfRow.TryGetValue(row, out line))
					return;
			}
			else
			{
				return;
			}
		}
		EnsureLineVisible(line);
	}

	private void EnsureLineVisible(VisualLine line)
	{
		int viewHeight = RowsArea.Height;
		int y = ScrollY;
		int top = line.Top;
		// A row directly under its group header brings the header along.
		int index = lines.IndexOf(line);
		if (index > 0 && lines[index - 1].Kind == LineKind.GroupHeader && lines[index - 1].Top >= top - lines[index - 1].Height)
			top = lines[index - 1].Top;
		if (top < y)
			ScrollTo(top);
		else if (line.Top + line.Height > y + viewHeight)
			ScrollTo(line.Top + line.Height - viewHeight);
	}

	#endregion

	#region Hit testing

	/// <summary>
	/// The line at the point in client coordinates, or null.
	/// </summary>
	private VisualLine? GetLineAt(Point point)
	{
		var area = RowsArea;
		if (!area.Contains(point))
			return null;
		int y = point.Y - area.Top + ScrollY;
		int low = 0, high = lines.Count - 1;
		while (low <= high)
		{
			int mid = (low + high) / 2;
			var line = lines[mid];
			if (y < line.Top)
				high = mid - 1;
			else if (y >= line.Top + line.Height)
				low = mid + 1;
			else
				return line;
		}
		return null;
	}

	/// <summary>
	/// The rectangle of the line in client coordinates.
	/// </summary>
	private Rectangle GetLineBounds(VisualLine line)
	{
		var area = RowsArea;
		return new Rectangle(area.Left, area.Top + line.Top - ScrollY, area.Width, line.Height);
	}

	/// <summary>
	/// The row (item) index at the point in client coordinates, or -1.
	/// </summary>
	public int GetRow(Point point)
	{
		var line = GetLineAt(point);
		return line != null && line.Kind is LineKind.Item or LineKind.SubItem ? line.Row : -1;
	}

	/// <summary>
	/// The row object at the point in client coordinates, or null.
	/// </summary>
	public object? GetItem(Point point)
	{
		return GetItem(point, false);
	}

	/// <summary>
	/// The row object at the point; with <paramref name="nearest"/> a point on a group header or
	/// below the last row gives the nearest row.
	/// </summary>
	public object? GetItem(Point point, bool nearest)
	{
		int row = GetRow(point);
		if (row >= 0)
			return rows[row];
		if (!nearest || rows.Count == 0)
			return null;
		var line = GetLineAt(point);
		if (line == null)
			return point.Y < RowsArea.Top ? rows[0] : rows[rows.Count - 1];
		int index = lines.IndexOf(line);
		for (int i = index + 1; i < lines.Count; i++)
		{
			if (lines[i].Kind == LineKind.Item)
				return rows[lines[i].Row];
		}
		for (int i = index - 1; i >= 0; i--)
		{
			if (lines[i].Kind == LineKind.Item)
				return rows[lines[i].Row];
		}
		return null;
	}

	/// <summary>
	/// The rectangle of the row in client coordinates; empty when the row is hidden.
	/// </summary>
	public Rectangle GetRowBoundaries(int rowIndex)
	{
		if (lineOfRow.TryGetValue(rowIndex, out var line))
			return GetLineBounds(line);
		if (rowIndex == rows.Count && lines.Count > 0)
		{
			// Just below the last row (where a dragged row would be dropped at the end).
			var last = lines.LastOrDefault(l => l.Kind == LineKind.Item) ?? lines[lines.Count - 1];
			var bounds = GetLineBounds(last);
			return new Rectangle(bounds.Left, bounds.Bottom, bounds.Width, bounds.Height);
		}
		return Rectangle.Empty;
	}

	/// <summary>
	/// The column at the x coordinate of the client area (single-line view), or null.
	/// </summary>
	private DataGridColumn? GetColumnAt(int x, IEnumerable<DataGridColumn> columns)
	{
		int contentX = x + ScrollX;
		foreach (var column in columns)
		{
			if (column.DisplayWidth > 0 && contentX >= column.DisplayLeft && contentX < column.DisplayLeft + column.DisplayWidth)
				return column;
		}
		return null;
	}

	/// <summary>
	/// The rectangle of the cell of the column in the row's rectangle.
	/// </summary>
	private Rectangle GetCellBounds(DataGridColumn column, Rectangle rowBounds, int rowIndex)
	{
		if (multiLine && column.MultiLineContentPosition != null && rowIndex >= 0)
			return GetMultilineCellBoundaries(column, rowIndex, rowBounds, false);
		return new Rectangle(rowBounds.Left + column.DisplayLeft - ScrollX, rowBounds.Top, column.DisplayWidth, rowBounds.Height);
	}

	/// <summary>
	/// The rectangle of the column's content in a row of the multi-line view, laid out by the
	/// columns' <see cref="DataGridColumn.MultiLineContentPosition"/>; with
	/// <paramref name="withPadding"/> it includes the padding around the content.
	/// </summary>
	public Rectangle GetMultilineCellBoundaries(DataGridColumn column, int rowIndex, Rectangle rowBounds, bool withPadding)
	{
		object? item = rowIndex >= 0 && rowIndex < rows.Count ? rows[rowIndex] : null;
		var tiles = LayoutMultilineRow(item, rowBounds);
		if (!tiles.TryGetValue(column, out var tile))
			return Rectangle.Empty;
		return withPadding ? tile.OuterBounds : tile.Bounds;
	}

	/// <summary>
	/// Places the contents of the multi-line row.
	/// </summary>
	private Dictionary<DataGridColumn, MultilineTile> LayoutMultilineRow(object? item, Rectangle rowBounds, Graphics? graphics = null)
	{
		var layout = new MultilineLayout(Scale(MultilineLineHeight), ScaleFactor);
		int selectWidth = SelectColumnDisplayWidth;
		var contentBounds = new Rectangle(rowBounds.Left + selectWidth, rowBounds.Top, Math.Max(0, rowBounds.Width - selectWidth), rowBounds.Height);
		return layout.Layout(Columns.Where(c => c.MultiLineContentPosition != null), contentBounds, column => GetContentWidth(column, item, contentBounds.Width, graphics));
	}

	/// <summary>
	/// The width the content of the column needs in the row (text width, or what the owner gives
	/// through CellNeedWidth).
	/// </summary>
	private int GetContentWidth(DataGridColumn column, object? item, int availableSpace, Graphics? graphics)
	{
		int width;
		if (item == null)
		{
			width = 0;
		}
		else
		{
			var text = GetCellText(column, item);
			width = MeasureUtils.MeasureLineWidth(text, GetCellFont(column, item, -1));
			if (text.Length == 0 && item != null && column.ShowsImage())
				width = Scale(16);
		}
		if (CellNeedWidth != null && item != null)
		{
			var measure = graphics ?? MeasureUtils.CreateMeasureGraphics();
			try
			{
				var e = new DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs(column, item, measure, availableSpace, width);
				CellNeedWidth(this, e);
				width = e.PreferredWidth;
			}
			finally
			{
				if (graphics == null)
					measure.Dispose();
			}
		}
		return width;
	}

	#endregion
}
