/*
 * Paints the grid control: its background, the column header, the visual lines that fall in the
 * rows area, a message when there are no rows, and the corner between the two scroll bars. OnPaint
 * first asks ColumnNeedHighlightWord for each column's words and keeps them in highlightWords for
 * the rest of the pass. It then hands each visible line to a drawing method chosen by its kind;
 * item lines go through GetRowColors, PaintCell and DrawCellContent. Headers and cells raise
 * DrawColumnHeader or DrawCell first, and the grid's own drawing runs only when the handler leaves
 * Handled false. The bold and italic fonts are created on first use and kept until
 * DisposePaintResources.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;
using MailClient.Common.UI.Controls.ControlDataGrid.Providers;
using MailClient.UI.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

public partial class ControlDataGrid
{
	/// <summary>
	/// Derived fonts built on first use from the control's Font; they stay cached until
	/// DisposePaintResources disposes them and resets them to null.
	/// </summary>
	private Font? highlightedFont;
	private Font? italicFont;
	/// <summary>
	/// Filled anew at the start of every OnPaint; when no ColumnNeedHighlightWord handler is
	/// attached it stays empty, so PaintCell finds no entry and passes null words.
	/// </summary>
	private readonly Dictionary<DataGridColumn, IEnumerable<string>?> highlightWords = new Dictionary<DataGridColumn, IEnumerable<string>?>();

	/// <summary>
	/// After this call the next access to HighlightedFont or ItalicFont builds a new font from the
	/// current Font.
	/// </summary>
	private void DisposePaintResources()
	{
		highlightedFont?.Dispose();
		highlightedFont = null;
		italicFont?.Dispose();
		italicFont = null;
	}

	private Font HighlightedFont
	{
		get
		{
			if (highlightedFont == null)
			{
				// Only FontStyleEx.Bold adds bold; otherwise Regular, whose value is zero, is ORed
				// in and the copy keeps just the base style. The OR keeps existing styles, so an
				// italic Font becomes bold italic.
				var style = HighlightedFontStyle == FontStyleEx.Bold ? FontStyle.Bold : FontStyle.Regular;
				highlightedFont = new Font(Font, Font.Style | style);
			}
			return highlightedFont;
		}
	}

	private Font ItalicFont => italicFont ??= new Font(Font, Font.Style | FontStyle.Italic);

	/// <summary>
	/// Whether the grid draws as active (focused, or pretending to be).
	/// </summary>
	private bool DrawsActive => Focused || ContainsFocus || fakeFocused;

	/// <summary>
	/// Row lines are drawn for every style except None and DifferentDataBackground; column lines
	/// only for the three styles listed in HasColumnLines.
	/// </summary>
	private bool HasRowLines => gridStyle is not (GridStyleFormat.None or GridStyleFormat.DifferentDataBackground);

	private bool HasColumnLines => gridStyle is GridStyleFormat.ClassicWithLines or GridStyleFormat.TableStyle or GridStyleFormat.Details;

	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		// Repaints because DrawsActive changes the colours of selected rows and whether the focus
		// rectangle is drawn.
		Invalidate();
	}

	protected override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		var g = e.Graphics;
		// The background is filled before the updateCount check, so while updates are suspended
		// the control shows only its back colour.
		using (var back = new SolidBrush(BackColor))
			g.FillRectangle(back, ClientRectangle);

		if (updateCount > 0)
			return;

		// With no handler the loop is skipped, so every cell draws without highlights.
		highlightWords.Clear();
		if (ColumnNeedHighlightWord != null)
		{
			foreach (var column in Columns)
			{
				var args = new DataGridColumnNeedHighlightWordEventArgs(column);
				ColumnNeedHighlightWord(this, args);
				highlightWords[column] = args.HighlightWords;
			}
		}

		if (HeaderHeight > 0)
			DrawHeader(g, e.ClipRectangle);

		// Rows are clipped to RowsArea so a partly visible line cannot paint over the header or
		// the scroll bars; Save and Restore bring back the previous clip afterwards.
		var area = RowsArea;
		var state = g.Save();
		g.SetClip(area, CombineMode.Intersect);
		// y is the content position at the top of the rows area. The loop starts at the first line
		// reaching below it and stops at the first line whose Top lies past the visible height, so
		// only the lines on screen are visited.
		int y = ScrollY;
		for (int i = FirstLineAt(y); i < lines.Count; i++)
		{
			var line = lines[i];
			if (line.Top > y + area.Height)
				break;
			var bounds = GetLineBounds(line);
			// A line outside the invalidated rectangle is skipped, but later lines may still
			// intersect it, so the loop continues.
			if (!bounds.IntersectsWith(e.ClipRectangle))
				continue;
			switch (line.Kind)
			{
				case LineKind.Item:
					// Striping uses the row index rather than the line index, so group headers and
					// sub-item lines between rows do not shift it; row 3 counts as odd.
					DrawItemLine(g, line, bounds, line.Row % 2 == 1);
					break;
				case LineKind.SubItem:
					DrawSubItemLine(g, line, bounds);
					break;
				case LineKind.GroupHeader:
					DrawGroupHeader(g, line.Group!, bounds);
					break;
				case LineKind.AddItem:
					DrawAddItemLine(g, bounds);
					break;
				case LineKind.LoadMore:
					DrawLoadMoreLine(g, bounds);
					break;
				case LineKind.SelectHeader:
					DrawSelectHeaderLine(g, bounds);
					break;
			}
		}

		if (rows.Count == 0 && noItemsText.Length > 0)
		{
			// The message starts at contentHeight, below any lines that are still shown such as
			// group headers, and its height is clamped at zero when the content fills the area.
			var textBounds = new Rectangle(area.Left, area.Top + contentHeight, area.Width, Math.Max(0, area.Height - contentHeight));
			TextRenderer.DrawText(g, noItemsText, Font, textBounds, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
		}
		g.Restore(state);

		// The corner is filled after the clip is restored, since it lies outside RowsArea.
		if (showVScroll && showHScroll)
		{
			using var corner = new SolidBrush(SystemColors.Control);
			g.FillRectangle(corner, vScroll.Left, hScroll.Top, vScroll.Width, hScroll.Height);
		}

		// Raised last, so its handlers draw on top of everything else.
		AfterPaint?.Invoke(this, e);
	}

	/// <summary>
	/// Index of the first line that reaches below the content position, or lines.Count.
	/// </summary>
	private int FirstLineAt(int y)
	{
		// Binary search that relies on lines being ordered by Top. With lines at Top 0, 20 and 40,
		// each 20 high, and y = 25: mid 1 ends at 40 > 25, so result becomes 1; mid 0 ends at 20,
		// which is not > 25, so the search stops and returns 1. An empty list returns 0.
		int low = 0, high = lines.Count - 1, result = lines.Count;
		while (low <= high)
		{
			int mid = (low + high) / 2;
			if (lines[mid].Top + lines[mid].Height > y)
			{
				result = mid;
				high = mid - 1;
			}
			else
			{
				low = mid + 1;
			}
		}
		return result;
	}

	#region Header

	private void DrawHeader(Graphics g, Rectangle clip)
	{
		int height = HeaderHeight;
		// The header spans the client width at the top; the line drawn at height - 1 separates it
		// from the rows.
		var headerBounds = new Rectangle(0, 0, ClientSize.Width, height);
		using (var back = new SolidBrush(headerBackColor))
			g.FillRectangle(back, headerBounds);
		using var pen = new Pen(gridColor);
		g.DrawLine(pen, 0, height - 1, ClientSize.Width, height - 1);

		var state = g.Save();
		g.SetClip(headerBounds, CombineMode.Intersect);
		foreach (var column in Columns)
		{
			if (column.DisplayWidth <= 0)
				continue;
			// Subtracting ScrollX makes the header scroll sideways with the cells; the height
			// leaves out the separator line.
			var bounds = new Rectangle(column.DisplayLeft - ScrollX, 0, column.DisplayWidth, height - 1);
			if (!bounds.IntersectsWith(clip))
				continue;
			// Even when the handler draws the header itself, the column separator below is still
			// drawn.
			var args = new DrawDataGridColumnHeaderEventArgs(g, column, bounds);
			DrawColumnHeader?.Invoke(this, args);
			if (!args.Handled)
				DrawHeaderCell(g, column, bounds);
			// The separator is inset by Scale(3) at the top and bottom.
			g.DrawLine(pen, bounds.Right - 1, bounds.Top + Scale(3), bounds.Right - 1, bounds.Bottom - Scale(3));
		}
		g.Restore(state);
	}

	private void DrawHeaderCell(Graphics g, DataGridColumn column, Rectangle bounds)
	{
		var spacing = Scale(column.CellSpacing);
		var inner = new Rectangle(bounds.Left + spacing.Left, bounds.Top, Math.Max(0, bounds.Width - spacing.Horizontal), bounds.Height);
		// The arrow appears only for the sort column, when the column allows it and sorting or
		// grouping is on; Scale(10) is taken off the right of the text area for it.
		bool sorted = column == sortColumn && column.ShowSortArrow && (useSorting || useGroups);
		int arrowSpace = sorted ? Scale(10) : 0;
		if (sorted)
			inner.Width = Math.Max(0, inner.Width - arrowSpace);

		if (column.Image != null)
		{
			// An image replaces the header text; FitSize shrinks it to the inner area and it is
			// centred vertically.
			var size = FitSize(column.Image.Size, inner.Size);
			int x = AlignX(inner, size.Width, column.HorizontalAlign);
			g.DrawImage(column.Image, new Rectangle(x, inner.Top + (inner.Height - size.Height) / 2, size.Width, size.Height));
		}
		else
		{
			TextRenderer.DrawText(g, column.Text ?? string.Empty, Font, inner, headerForeColor, AlignmentFlags(column.HorizontalAlign, VerticalAlignment.Middle) | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
		}

		if (sorted)
		{
			int size = Scale(4);
			int cx = inner.Right + arrowSpace / 2;
			int cy = bounds.Top + bounds.Height / 2;
			// Ascending draws the apex upward, descending downward. With size 4 the ascending
			// points are (cx-4, cy+2), (cx+4, cy+2) and (cx, cy-2).
			var points = sortOrder == SortOrder.Ascending
				? new[] { new Point(cx - size, cy + size / 2), new Point(cx + size, cy + size / 2), new Point(cx, cy - size / 2) }
				: new[] { new Point(cx - size, cy - size / 2), new Point(cx + size, cy - size / 2), new Point(cx, cy + size / 2) };
			using var brush = new SolidBrush(headerForeColor);
			g.FillPolygon(brush, points);
		}
	}

	#endregion

	#region Rows

	/// <summary>
	/// The background and text colours of a row.
	/// </summary>
	private (Color Back, Color Fore, bool Selected, bool Active) GetRowColors(int row, bool odd)
	{
		// The range check keeps an out-of-range row unselected; with HoverSelection only the
		// hovered row counts as selected, whatever the selection set holds.
		bool selected = row >= 0 && row < rows.Count && selection.Contains(rows[row]);
		if (HoverSelection)
			selected = row == hoveredRow;
		bool active = DrawsActive;
		// Selection colours apply while the grid is active, or while inactive if HideSelection is
		// off; otherwise the row falls through to the normal colours.
		if (selected && (active || !HideSelection))
		{
			return active
				? (focusedItemBackColor, focusedItemForeColor, true, true)
				: (selectedInactiveItemBackColor, selectedInactiveItemForeColor, true, false);
		}
		Color back = BackColor;
		// Hover colour wins over striping, and striping is applied only in single-line mode. An
		// empty oddItemBackColor gives a 3% blend from BackColor toward ForeColor.
		if (row == hoveredRow && !hoveredItemBackColor.IsEmpty)
			back = hoveredItemBackColor;
		else if (odd && (UseOddItemBackColor || gridStyle == GridStyleFormat.DifferentDataBackground) && !multiLine)
			back = oddItemBackColor.IsEmpty ? Blend(BackColor, ForeColor, 0.03f) : oddItemBackColor;
		return (back, ForeColor, false, false);
	}

	private static Color Blend(Color a, Color b, float amount)
	{
		// Interpolates each channel linearly; the three-argument FromArgb makes the result opaque.
		// White toward black at 0.03 gives 255 - 255 × 0.03 = 247.35, truncated to 247.
		return Color.FromArgb(
			(int)(a.R + (b.R - a.R) * amount),
			(int)(a.G + (b.G - a.G) * amount),
			(int)(a.B + (b.B - a.B) * amount));
	}

	private void DrawItemLine(Graphics g, VisualLine line, Rectangle bounds, bool odd)
	{
		int row = line.Row;
		var item = rows[row];
		var (back, fore, selected, active) = GetRowColors(row, odd);
		using (var brush = new SolidBrush(back))
			g.FillRectangle(brush, bounds);

		if (inSelectMode)
		{
			// In select mode a check box in a column SelectColumnDisplayWidth wide on the left
			// shows whether the item is in the selection; it is always drawn enabled.
			var checkBounds = new Rectangle(bounds.Left, bounds.Top, SelectColumnDisplayWidth, bounds.Height);
			DrawCheckBox(g, checkBounds, selection.Contains(item), true, HorizontalAlignment.Center);
		}

		// A brush of the row colour handed to every cell, so DrawCell handlers can repaint a
		// cell's background; it is disposed after the last cell.
		using (var backBrush = new SolidBrush(back))
		{
			if (multiLine)
			{
				// In multiline mode LayoutMultilineRow gives each column's area within the row;
				// cell and client bounds are the same and no per-cell clip is set.
				foreach (var pair in LayoutMultilineRow(item, bounds, g))
				{
					var position = pair.Key.MultiLineContentPosition!;
					PaintCell(g, pair.Key, item, row, pair.Value.Bounds, pair.Value.Bounds, bounds, backBrush, back, fore, selected, active, position);
				}
			}
			else
			{
				foreach (var column in Columns)
				{
					if (column.DisplayWidth <= 0)
						continue;
					var cell = GetCellBounds(column, bounds, row);
					// Cells entirely left or right of the row are skipped; each remaining cell is
					// clipped to its bounds so its content cannot spill into its neighbours.
					if (cell.Right < bounds.Left || cell.Left > bounds.Right)
						continue;
					var spacing = Scale(column.CellSpacing);
					// The client area is the cell minus its scaled CellSpacing, clamped at zero
					// width and height.
					var client = new Rectangle(cell.Left + spacing.Left, cell.Top + spacing.Top, Math.Max(0, cell.Width - spacing.Horizontal), Math.Max(0, cell.Height - spacing.Vertical));
					var state = g.Save();
					g.SetClip(cell, CombineMode.Intersect);
					PaintCell(g, column, item, row, cell, client, bounds, backBrush, back, fore, selected, active, null);
					g.Restore(state);
				}
			}
		}

		DrawLines(g, bounds, Columns);

		// The focus rectangle marks the focused row while active, except when it is the only
		// selected row, which the selection colours already mark, or under hover selection.
		// Shrinking by one pixel keeps the dotted border inside the row.
		if (row == focusedRow && ShowFocusRectangle && DrawsActive && (selection.Count > 1 || !selected) && !HoverSelection)
		{
			var focus = bounds;
			focus.Width -= 1;
			focus.Height -= 1;
			ControlPaint.DrawFocusRectangle(g, focus, fore, back);
		}
	}

	private void DrawSubItemLine(Graphics g, VisualLine line, Rectangle bounds)
	{
		// A sub-item line draws nothing when the list is null, its index is out of range or the
		// entry is null.
		if (subItems == null || line.SubIndex < 0 || line.SubIndex >= subItems.Count)
			return;
		var item = subItems[line.SubIndex];
		if (item == null)
			return;
		// Sub-item lines always use a 4% blended background, with no selection or hover colours.
		var back = Blend(BackColor, ForeColor, 0.04f);
		using (var brush = new SolidBrush(back))
			g.FillRectangle(brush, bounds);
		// SubItemsColumns are used when there are any, else the grid's columns; cells are placed
		// from DisplayLeft rather than GetCellBounds.
		var columns = SubItemsColumns.Count > 0 ? (IEnumerable<DataGridColumn>)SubItemsColumns : Columns;
		// Bold only when the bound property holds the boolean true.
		bool bold = !string.IsNullOrEmpty(SubItemsBindingFontSelectionProperty) && PropertyPathAccessor.GetValue(item, SubItemsBindingFontSelectionProperty) is true;
		using var backBrush = new SolidBrush(back);
		foreach (var column in columns)
		{
			if (column.DisplayWidth <= 0)
				continue;
			var cell = new Rectangle(bounds.Left + column.DisplayLeft - ScrollX, bounds.Top, column.DisplayWidth, bounds.Height);
			var spacing = Scale(column.CellSpacing);
			var client = new Rectangle(cell.Left + spacing.Left, cell.Top + spacing.Top, Math.Max(0, cell.Width - spacing.Horizontal), Math.Max(0, cell.Height - spacing.Vertical));
			var state = g.Save();
			g.SetClip(cell, CombineMode.Intersect);
			var font = bold ? HighlightedFont : Font;
			// Sub-item cells are passed as not selected and without highlight words.
			var args = new DrawDataGridCellEventArgs(g, column, item, line.Row, cell, client, bounds, backBrush, font, ForeColor, false, null, highLightColor);
			DrawCell?.Invoke(this, args);
			if (!args.Handled)
				DrawCellContent(g, column, item, line.Row, client, font, ForeColor, null, null);
			g.Restore(state);
		}
		DrawLines(g, bounds, columns);
	}

	private void DrawLines(Graphics g, Rectangle bounds, IEnumerable<DataGridColumn> columns)
	{
		// Draws nothing for styles without row lines. Column lines sit on the last pixel of each
		// visible column, shifted by ScrollX, and are left out in multiline mode.
		if (!HasRowLines)
			return;
		using var pen = new Pen(gridColor);
		g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
		if (HasColumnLines && !multiLine)
		{
			foreach (var column in columns)
			{
				if (column.DisplayWidth <= 0)
					continue;
				int x = bounds.Left + column.DisplayLeft + column.DisplayWidth - 1 - ScrollX;
				g.DrawLine(pen, x, bounds.Top, x, bounds.Bottom - 1);
			}
		}
	}

	/// <summary>
	/// Draws one cell: the owner may draw it (DrawCell), else the grid draws its check box, image
	/// and text.
	/// </summary>
	private void PaintCell(Graphics g, DataGridColumn column, object item, int row, Rectangle cellBounds, Rectangle clientBounds, Rectangle rowBounds, Brush backBrush, Color back, Color rowFore, bool selected, bool active, DataGridMultiLineContentPosition? position)
	{
		// Font and colour are resolved before the DrawCell event, so a handler receives the values
		// the default drawing would use.
		var font = GetCellFont(column, item, row);
		var textColor = GetCellTextColor(column, item, row, back, rowFore, selected, active, position);
		highlightWords.TryGetValue(column, out var words);

		if (DrawCell != null)
		{
			var args = new DrawDataGridCellEventArgs(g, column, item, row, cellBounds, clientBounds, rowBounds, backBrush, font, textColor, selected, words, highLightColor);
			DrawCell(this, args);
			if (args.Handled)
				return;
		}
		DrawCellContent(g, column, item, row, clientBounds, font, textColor, words, position);
	}

	private void DrawCellContent(Graphics g, DataGridColumn column, object item, int row, Rectangle bounds, Font font, Color textColor, IEnumerable<string>? words, DataGridMultiLineContentPosition? position)
	{
		// Columns in these two display modes have no default content; only owner drawing shows
		// anything.
		if (column.DisplayMode is DataGridColumn.DisplayModeType.DrawCell or DataGridColumn.DisplayModeType.UsingDrawingFunction)
			return;

		// A check box binding fills the cell on its own, with no image or text; it is enabled only
		// when both IsCheckBoxEnabled and IsToggleColumn return true.
		if (column.CheckBoxBinding is { } checkBox)
		{
			bool isChecked = PropertyPathAccessor.GetValue(item, checkBox.Binding) is true;
			DrawCheckBox(g, bounds, isChecked, IsCheckBoxEnabled(checkBox, item) && IsToggleColumn(column, item), column.ContentHorizontalAlign);
			return;
		}

		if (column.ShowsImage())
		{
			var image = GetCellImage(column, item, row);
			if (image != null)
			{
				var size = FitSize(image.Size, bounds.Size);
				// When text follows, the image goes left; an image alone uses
				// ContentHorizontalAlign unless that is Left, in which case the column's
				// HorizontalAlign applies.
				var alignment = column.ShowsText() ? HorizontalAlignment.Left : (column.ContentHorizontalAlign != HorizontalAlignment.Left ? column.ContentHorizontalAlign : column.HorizontalAlign);
				int x = AlignX(bounds, size.Width, alignment);
				int y = AlignY(bounds, size.Height, column.ContentVerticalAlign);
				g.DrawImage(image, new Rectangle(x, y, size.Width, size.Height));
				if (column.ShowsText())
				{
					// Text moves right by the image width plus Scale(4); with a 16-pixel image and
					// Scale(4) giving 4, it starts 20 pixels further in.
					int shift = size.Width + Scale(4);
					bounds = new Rectangle(bounds.Left + shift, bounds.Top, Math.Max(0, bounds.Width - shift), bounds.Height);
				}
			}
		}

		if (!column.ShowsText())
			return;
		var text = GetCellText(column, item, row);
		if (text.Length == 0)
			return;
		// Flags from a multiline position replace the column's alignment when they are set;
		// NoPadding is added only on the alignment path.
		var flags = position != null && position.TextFlags != TextFormatFlags.Default
			? position.TextFlags | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine
			: AlignmentFlags(column.ContentHorizontalAlign, column.ContentVerticalAlign) | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;
		// Highlights are filled first so the text is drawn over them.
		if (words != null)
			DrawHighlights(g, text, words, font, bounds, flags);
		TextRenderer.DrawText(g, text, font, bounds, textColor, flags);
	}

	/// <summary>
	/// Fills the background of the highlighted words of a left aligned single line.
	/// </summary>
	private void DrawHighlights(Graphics g, string text, IEnumerable<string> words, Font font, Rectangle bounds, TextFormatFlags flags)
	{
		// Nothing is drawn when the highlight colour is fully transparent or the text is centred
		// or right aligned, because match positions are measured from the left edge.
		if (highLightColor.A == 0 || (flags & (TextFormatFlags.HorizontalCenter | TextFormatFlags.Right)) != 0)
			return;
		int textHeight = font.Height;
		// The top follows the vertical flag, using the font height as the line height.
		int top = (flags & TextFormatFlags.VerticalCenter) != 0 ? bounds.Top + (bounds.Height - textHeight) / 2 : (flags & TextFormatFlags.Bottom) != 0 ? bounds.Bottom - textHeight : bounds.Top;
		using var brush = new SolidBrush(highLightColor);
		foreach (var word in words.Where(w => !string.IsNullOrEmpty(w)))
		{
			int index = 0;
			// Finds every case-insensitive match under the current culture; moving past each match
			// means overlapping matches are not found. The prefix width gives the x offset, and
			// the rectangle is cut to the bounds.
			while ((index = text.IndexOf(word, index, StringComparison.CurrentCultureIgnoreCase)) >= 0)
			{
				int start = index == 0 ? 0 : MeasureUtils.MeasureLineWidth(g, text.Substring(0, index), font);
				int width = MeasureUtils.MeasureLineWidth(g, text.Substring(index, word.Length), font);
				var rect = Rectangle.Intersect(new Rectangle(bounds.Left + start, top, width, textHeight), bounds);
				if (!rect.IsEmpty)
					g.FillRectangle(brush, rect);
				index += word.Length;
			}
		}
	}

	private void DrawCheckBox(Graphics g, Rectangle bounds, bool isChecked, bool enabled, HorizontalAlignment alignment)
	{
		var state = isChecked
			? (enabled ? CheckBoxState.CheckedNormal : CheckBoxState.CheckedDisabled)
			: (enabled ? CheckBoxState.UncheckedNormal : CheckBoxState.UncheckedDisabled);
		var size = CheckBoxRenderer.GetGlyphSize(g, state);
		// Left alignment is mapped to Center, so check boxes are centred unless Right is asked
		// for.
		int x = AlignX(bounds, size.Width, alignment == HorizontalAlignment.Left ? HorizontalAlignment.Center : alignment);
		CheckBoxRenderer.DrawCheckBox(g, new Point(x, bounds.Top + (bounds.Height - size.Height) / 2), state);
	}

	/// <summary>
	/// Preferred width of a check box column: the glyph with some space around it.
	/// </summary>
	public int GetPreferredCheckboxColumnWidth()
	{
		using var graphics = MeasureUtils.CreateMeasureGraphics();
		// The glyph width is converted back to unscaled units, then 10 is added.
		return Unscale(CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal).Width) + 10;
	}

	private void DrawGroupHeader(Graphics g, DataGridGroup group, Rectangle bounds)
	{
		var spacing = Scale(groupHeaderSpacing);
		var glyph = GetGroupGlyphBounds(bounds);
		// size is at least 2. Collapsed groups get a right-pointing triangle, expanded ones a
		// downward one.
		int cx = glyph.Left + glyph.Width / 2, cy = glyph.Top + glyph.Height / 2, size = Math.Max(2, glyph.Width / 3);
		var points = group.Collapsed
			? new[] { new Point(cx - size / 2, cy - size), new Point(cx - size / 2, cy + size), new Point(cx + size, cy) }
			: new[] { new Point(cx - size, cy - size / 2), new Point(cx + size, cy - size / 2), new Point(cx, cy + size) };
		// The group is shaded only when it is selectedGroup, has items, all of them are selected,
		// and the grid is active.
		bool groupSelected = group.Items.Count > 0 && group.Items.All(selection.Contains) && selectedGroup == group;
		if (groupSelected && DrawsActive)
		{
			using var selectedBrush = new SolidBrush(Blend(BackColor, focusedItemBackColor, 0.25f));
			g.FillRectangle(selectedBrush, bounds);
		}
		using (var brush = new SolidBrush(groupHeaderForeColor))
			g.FillPolygon(brush, points);

		string text = group.Text;
		if (showGroupItemsCount)
			text += " (" + group.Count + ")";
		// Text starts Scale(4) right of the glyph; width and height are clamped at zero.
		var textBounds = new Rectangle(glyph.Right + Scale(4), bounds.Top + spacing.Top, Math.Max(0, bounds.Right - glyph.Right - Scale(4) - spacing.Right), Math.Max(0, bounds.Height - spacing.Vertical));
		TextRenderer.DrawText(g, text, HighlightedFont, textBounds, groupHeaderForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
		using var pen = new Pen(Blend(BackColor, groupHeaderForeColor, 0.3f));
		// The underline is inset by the group header spacing.
		g.DrawLine(pen, bounds.Left + spacing.Left, bounds.Bottom - 1, bounds.Right - spacing.Right, bounds.Bottom - 1);
	}

	/// <summary>
	/// The expand/collapse glyph of a group header.
	/// </summary>
	private Rectangle GetGroupGlyphBounds(Rectangle headerBounds)
	{
		var spacing = Scale(groupHeaderSpacing);
		int size = Scale(12);
		// A Scale(12) square centred vertically in the header inside its spacing, moved right by
		// the select column width so it follows the check boxes.
		int top = headerBounds.Top + spacing.Top + Math.Max(0, (headerBounds.Height - spacing.Vertical - size) / 2);
		return new Rectangle(headerBounds.Left + spacing.Left + SelectColumnDisplayWidth, top, size, size);
	}

	private void DrawAddItemLine(Graphics g, Rectangle bounds)
	{
		// Hidden while an editor is adding a new item.
		if (editor != null && editorAddsItem)
			return;
		var inner = new Rectangle(bounds.Left + Scale(6) + SelectColumnDisplayWidth, bounds.Top, Math.Max(0, bounds.Width - Scale(12)), bounds.Height);
		TextRenderer.DrawText(g, addNewItemText, ItalicFont, inner, SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		using var pen = new Pen(gridColor);
		g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
	}

	private void DrawLoadMoreLine(Graphics g, Rectangle bounds)
	{
		// Only LoadMoreType.All shows the load-more text in the HotTrack colour; any other mode
		// shows the loading text in grey italics.
		bool clickable = loadMoreMode == LoadMoreType.All;
		var text = clickable ? DataGridTexts.LoadMore : DataGridTexts.Loading;
		var color = clickable ? SystemColors.HotTrack : SystemColors.GrayText;
		var font = clickable ? Font : ItalicFont;
		TextRenderer.DrawText(g, text, font, bounds, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
	}

	private void DrawSelectHeaderLine(Graphics g, Rectangle bounds)
	{
		var checkBounds = new Rectangle(bounds.Left, bounds.Top, SelectColumnDisplayWidth, bounds.Height);
		// Select-all is checked when the selection count equals the row count, and disabled when
		// there are no rows.
		DrawCheckBox(g, checkBounds, rows.Count > 0 && selection.Count == rows.Count, rows.Count > 0, HorizontalAlignment.Center);
		var textBounds = new Rectangle(checkBounds.Right + Scale(3), bounds.Top, Math.Max(0, bounds.Width - checkBounds.Width - Scale(3)), bounds.Height);
		TextRenderer.DrawText(g, DataGridTexts.SelectAll, Font, textBounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		using var pen = new Pen(gridColor);
		g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
	}

	#endregion

	#region Cell values for drawing

	/// <summary>
	/// The font of a cell: the grid's, the highlighted one for rows whose
	/// <see cref="BindingFontSelectionProperty"/> is true, or what CellNeedFont gives.
	/// </summary>
	private Font GetCellFont(DataGridColumn column, object item, int row)
	{
		var font = Font;
		// The bound property switches to the highlighted font only when UseBindingFontSelection is
		// on and the value is boolean true; a CellNeedFont handler may replace the font, and a
		// null Font keeps the current one.
		if (UseBindingFontSelection && !string.IsNullOrEmpty(BindingFontSelectionProperty) && PropertyPathAccessor.GetValue(item, BindingFontSelectionProperty) is true)
			font = HighlightedFont;
		if (CellNeedFont != null)
		{
			var e = new DataGridCellNeedFontEventArgs(row, column, item, font);
			CellNeedFont(this, e);
			if (e.Font != null)
				font = e.Font;
		}
		return font;
	}

	private Color GetCellTextColor(DataGridColumn column, object item, int row, Color back, Color rowFore, bool selected, bool active, DataGridMultiLineContentPosition? position)
	{
		// Selected rows in an active grid keep the selection fore colour, and
		// CellNeedForegroundColor is not raised.
		if (selected && active)
			return rowFore;
		Color color = rowFore;
		if (!selected)
		{
			// For unselected rows a position's ForceColor comes first, then the column's
			// ForeColor; a bound Color that is not empty and has alpha above zero overrides both.
			if (position != null && !position.ForceColor.IsEmpty)
				color = position.ForceColor;
			else if (!column.ForeColor.IsEmpty)
				color = column.ForeColor;
			if (useBindingFontColorSelection && !string.IsNullOrEmpty(BindingFontColorSelectionProperty) && PropertyPathAccessor.GetValue(item, BindingFontColorSelectionProperty) is Color bound && !bound.IsEmpty && bound.A > 0)
				color = bound;
		}
		if (CellNeedForegroundColor != null)
		{
			var e = new DataGridCellNeedColorEventArgs(row, column, item, color, back);
			CellNeedForegroundColor(this, e);
			// The handler's colour is always used, even when left unchanged.
			color = e.Color;
		}
		return color;
	}

	/// <summary>
	/// The image of a cell: the bound image, the column's images for the bound value, or what
	/// CellNeedImage gives.
	/// </summary>
	private Image? GetCellImage(DataGridColumn column, object item, int row)
	{
		Image? image = null;
		var value = GetBoundValue(item, column);
		// ImageBinding maps the bound value to an image; without it the value is used when it is
		// itself an Image.
		if (column.ImageBinding is { } imageBinding)
			image = imageBinding.GetImage(value);
		else if (value is Image bound)
			image = bound;
		if (CellNeedImage != null)
		{
			var e = new DataGridCellNeedValueEventArgs(row, column, item, image);
			CellNeedImage(this, e);
			// The handler's value replaces the image; anything that is not an Image, including
			// null, leaves no image.
			image = e.Value as Image;
		}
		return image;
	}

	#endregion

	#region Alignment

	private static TextFormatFlags AlignmentFlags(HorizontalAlignment horizontal, VerticalAlignment vertical)
	{
		// Unlisted horizontal values map to Left, unlisted vertical values to VerticalCenter.
		var flags = horizontal switch
		{
			HorizontalAlignment.Center => TextFormatFlags.HorizontalCenter,
			HorizontalAlignment.Right => TextFormatFlags.Right,
			_ => TextFormatFlags.Left,
		};
		flags |= vertical switch
		{
			VerticalAlignment.Top => TextFormatFlags.Top,
			VerticalAlignment.Bottom => TextFormatFlags.Bottom,
			_ => TextFormatFlags.VerticalCenter,
		};
		return flags;
	}

	private static int AlignX(Rectangle bounds, int width, HorizontalAlignment alignment)
	{
		// Centring uses integer division, and the result can lie left of bounds when width exceeds
		// it.
		return alignment switch
		{
			HorizontalAlignment.Center => bounds.Left + (bounds.Width - width) / 2,
			HorizontalAlignment.Right => bounds.Right - width,
			_ => bounds.Left,
		};
	}

	private static int AlignY(Rectangle bounds, int height, VerticalAlignment alignment)
	{
		return alignment switch
		{
			VerticalAlignment.Top => bounds.Top,
			VerticalAlignment.Bottom => bounds.Bottom - height,
			_ => bounds.Top + (bounds.Height - height) / 2,
		};
	}

	/// <summary>
	/// The size scaled down (keeping the aspect ratio) to fit into the available size.
	/// </summary>
	private static Size FitSize(Size size, Size available)
	{
		// A size that already fits is returned unchanged, so images are never enlarged. 32×16 into
		// 16×16 gives ratio min(0.5, 1) = 0.5, so 16×8; each side is at least one pixel.
		if (size.Width <= available.Width && size.Height <= available.Height)
			return size;
		if (size.Width <= 0 || size.Height <= 0 || available.Width <= 0 || available.Height <= 0)
			return Size.Empty;
		float ratio = Math.Min((float)available.Width / size.Width, (float)available.Height / size.Height);
		return new Size(Math.Max(1, (int)(size.Width * ratio)), Math.Max(1, (int)(size.Height * ratio)));
	}

	#endregion
}
