/*
 * Handles the grid's keyboard, mouse, context menu, column header, check box, tool tip and
 * horizontal-wheel swipe input. A press is recorded by OnMouseDown in the press fields (point,
 * button, row, header column). OnMouseMove reads them to resize a column, mark a column reorder or
 * start an item drag. OnMouseUp then finishes that action, or raises the cell click and may begin
 * editing. Keys reach the owner's ProcessCommandKeys first, then OnKeyDown navigation and
 * OnKeyPress letter lookup. Hit tests rely on GetLineAt, GetLineBounds and GetColumnAtPoint from
 * the layout code.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;
using MailClient.Common.UI.Controls.ControlDataGrid.Events;
using MailClient.Common.UI.Controls.ControlDataGrid.Providers;
using MailClient.Common.UI.Controls.ControlDataGrid.Searching;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

public partial class ControlDataGrid
{
	/// <summary>
	/// Windows message numbers that WndProc handles itself: the context menu request and the
	/// horizontal (tilt) wheel.
	/// </summary>
	private const int WM_CONTEXTMENU = 0x007B;
	private const int WM_MOUSEHWHEEL = 0x020E;

	/// <summary>
	/// OnKeyPress passes each typed character here, with the focused row, the row count and a
	/// delegate that returns a row's cell text.
	/// </summary>
	private readonly LetterLookup letterLookup = new LetterLookup(TimeSpan.FromSeconds(1));
	/// <summary>
	/// OnHorizontalWheel feeds it the line index and wheel delta; an Add result of 1 starts a
	/// swipe, 2 performs it, and Reset drops a swipe the owner cancels.
	/// </summary>
	private readonly RowSwipeTracker swipeTracker = new RowSwipeTracker(40, 240, TimeSpan.FromMilliseconds(600));
	/// <summary>
	/// ActionTag set by the RowSwipeStart handler, handed to RowSwipeActionPerformed and then
	/// cleared.
	/// </summary>
	private object? swipeActionTag;
	private ToolTip? toolTip;
	/// <summary>
	/// Last shown text and cell; UpdateToolTip returns early while the mouse stays in that cell,
	/// and -1 or null mean no cell.
	/// </summary>
	private string? toolTipText;
	private DataGridColumn? toolTipColumn;
	private int toolTipRow = -1;
	/// <summary>
	/// Press state written by OnMouseDown and read by OnMouseMove and OnMouseUp; mouseDownRow stays
	/// -1 unless the press was on an item or sub-item line.
	/// </summary>
	private Point mouseDownPoint;
	private MouseButtons mouseDownButton;
	private int mouseDownRow = -1;
	private bool mouseDownOnSelectedRow;
	/// <summary>
	/// Set once per press, so ItemDrag fires once and the mouse up raises no click.
	/// </summary>
	private bool dragStarted;
	/// <summary>
	/// Header column under a left press; reorderingColumn turns true once the mouse moves past the
	/// system drag size while it is set.
	/// </summary>
	private DataGridColumn? headerPressColumn;
	/// <summary>
	/// Column being resized, with the mouse x and display width at the press; each move derives the
	/// new width from these.
	/// </summary>
	private DataGridColumn? resizingColumn;
	private int resizeStartX;
	private int resizeStartWidth;
	private bool reorderingColumn;

	private void InitializeInput()
	{
		// Must exist before UpdateToolTip shows anything, since that method does nothing while it
		// is null.
		toolTip = new ToolTip { ShowAlways = false };
	}

	private void DisposeInput()
	{
		toolTip?.Dispose();
		toolTip = null;
	}

	#region Keyboard

	/// <summary>
	/// Returning true makes these keys reach OnKeyDown instead of being used for dialog navigation;
	/// masking with KeyCode ignores modifiers, so Shift+Down counts as well.
	/// </summary>
	protected override bool IsInputKey(Keys keyData)
	{
		switch (keyData & Keys.KeyCode)
		{
			case Keys.Up:
			case Keys.Down:
			case Keys.Left:
			case Keys.Right:
			case Keys.PageUp:
			case Keys.PageDown:
			case Keys.Home:
			case Keys.End:
			case Keys.Space:
			case Keys.Enter:
				return true;
		}
		return base.IsInputKey(keyData);
	}

	/// <summary>
	/// While the inline editor has focus, keys skip the owner's handler so its shortcuts don't take
	/// typing from the editor; otherwise a handled ProcessCommandKeys stops all further processing.
	/// </summary>
	protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
	{
		if (editor != null && editor.ContainsFocus)
			return base.ProcessCmdKey(ref msg, keyData);
		if (ProcessCommandKeys != null)
		{
			var e = new KeyEventArgs(keyData);
			ProcessCommandKeys(this, e);
			if (e.Handled)
				return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	/// <summary>
	/// Every handled case falls through to e.Handled = true; unknown keys, and Enter or F2 when
	/// editing is refused, return with the key unhandled. Home and End pass the whole row count as
	/// the offset.
	/// </summary>
	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (e.Handled)
			return;
		bool shift = e.Shift, control = e.Control;
		switch (e.KeyCode)
		{
			case Keys.Up:
				MoveFocus(-1, control, shift);
				break;
			case Keys.Down:
				MoveFocus(1, control, shift);
				break;
			case Keys.PageUp:
				MoveFocus(-RowsPerPage, control, shift);
				break;
			case Keys.PageDown:
				MoveFocus(RowsPerPage, control, shift);
				break;
			case Keys.Home:
				MoveFocus(-rows.Count, control, shift);
				break;
			case Keys.End:
				MoveFocus(rows.Count, control, shift);
				break;
			case Keys.Left:
			case Keys.Right:
				// Right/Left first open or close the focused row's group; only when that doesn't
				// apply do they scroll by SmallChange, clamped between 0 and MaxScrollValue.
				if (!KeyOpensOrClosesGroup(e.KeyCode == Keys.Right) && showHScroll)
					hScroll.Value = Math.Max(0, Math.Min(MaxScrollValue(hScroll), hScroll.Value + (e.KeyCode == Keys.Right ? 1 : -1) * hScroll.SmallChange));
				break;
			case Keys.A when control:
				SelectAll();
				break;
			case Keys.Space:
				OnSpaceKey(control);
				break;
			case Keys.F2:
			case Keys.Enter:
				if (!StartEditing(focusedRow, null, EditModeEnterSource.Keyboard))
					return;
				break;
			default:
				return;
		}
		e.Handled = true;
	}

	/// <summary>
	/// Right opens and left closes the group of the focused row.
	/// </summary>
	private bool KeyOpensOrClosesGroup(bool open)
	{
		// False when the focused row has no group or the group is already as asked, e.g. Right on
		// an open group: Collapsed false equals !true, so the key scrolls instead.
		var group = GetGroupForRowIndex(focusedRow);
		if (group == null || group.Collapsed == !open)
			return false;
		SetGroupCollapsed(group, !open);
		return true;
	}

	/// <summary>
	/// Space toggles the check box of the focused row, or (with control or in the select mode)
	/// its selection.
	/// </summary>
	private void OnSpaceKey(bool control)
	{
		if (focusedRow < 0)
			return;
		if (control || inSelectMode)
		{
			// Remove returns false for an unselected row, so the row is added: one step toggles
			// it.
			if (!SelectedRows.Remove(focusedRow))
				SelectedRows.Add(focusedRow);
			return;
		}
		// Without Control, the first column with a check box binding that is a toggle column for
		// this row is flipped.
		var checkColumn = Columns.FirstOrDefault(c => c.CheckBoxBinding != null && IsToggleColumn(c, rows[focusedRow]));
		if (checkColumn != null)
			ToggleValue(checkColumn, focusedRow);
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);
		// Control characters and Ctrl or Alt combinations are left to shortcuts and never start a
		// letter lookup.
		if (e.Handled || char.IsControl(e.KeyChar) || (ModifierKeys & (Keys.Control | Keys.Alt)) != 0)
			return;
		var column = LetterLookupColumn();
		if (column == null)
			return;
		// A negative result means no match; the key then stays unhandled.
		int row = letterLookup.Find(e.KeyChar, focusedRow, rows.Count, r => GetCellText(column, rows[r], r));
		if (row >= 0)
		{
			SelectRow(row, false, false);
			e.Handled = true;
		}
	}

	/// <summary>
	/// The column searched by typing: the sort column, else the first text column, when it allows
	/// letter lookup.
	/// </summary>
	private DataGridColumn? LetterLookupColumn()
	{
		// The sort column wins even when it has no display width; the fallback only takes visible
		// columns.
		if (sortColumn != null && sortColumn.UseLetterLookup && sortColumn.ShowsText())
			return sortColumn;
		return Columns.FirstOrDefault(c => c.UseLetterLookup && c.ShowsText() && c.DisplayWidth > 0);
	}

	#endregion

	#region Mouse

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		// Focus is taken only when neither the grid nor a child (such as the editor) has it.
		if (!Focused && !ContainsFocus)
			Focus();
		HideToolTip();
		mouseDownPoint = e.Location;
		mouseDownButton = e.Button;
		// Press state is reset on every press so a previous press can't leak into this one.
		mouseDownRow = -1;
		dragStarted = false;
		headerPressColumn = null;
		reorderingColumn = false;

		// HeaderHeight is 0 when the header is hidden, so then no point goes to the header.
		if (e.Y < HeaderHeight)
		{
			OnHeaderMouseDown(e);
			return;
		}

		var line = GetLineAt(e.Location);
		if (line == null)
			return;

		switch (line.Kind)
		{
			case LineKind.SelectHeader:
				if (e.Button == MouseButtons.Left)
				{
					// Selecting all when every row is selected clears the selection instead, so
					// the header toggles.
					if (selection.Count == rows.Count)
						SelectedRows.Clear();
					else
						SelectAll();
				}
				break;
			case LineKind.AddItem:
				if (e.Button == MouseButtons.Left && IsEditingAllowed)
					StartAddingItem();
				break;
			case LineKind.LoadMore:
				if (e.Button == MouseButtons.Left && loadMoreMode == LoadMoreType.All)
					LoadMoreItemsClick?.Invoke(this, new LoadMoreAction());
				break;
			case LineKind.GroupHeader:
				OnGroupHeaderMouseDown(line, e);
				break;
			case LineKind.Item:
			case LineKind.SubItem:
				OnRowMouseDown(line, e);
				break;
		}
	}

	private void OnGroupHeaderMouseDown(VisualLine line, MouseEventArgs e)
	{
		var group = line.Group!;
		var bounds = GetLineBounds(line);
		// A click on the expand glyph only toggles the group and changes no selection.
		if (e.Button == MouseButtons.Left && GetGroupGlyphBounds(bounds).Contains(e.Location))
		{
			SetGroupCollapsed(group, !group.Collapsed);
			return;
		}
		// The left button always selects the group; other buttons do so only when none of its
		// items is selected, so a right click keeps a selection that already touches the group.
		if (AllowGroupHeaderSelection && (e.Button == MouseButtons.Left || !group.Items.Any(selection.Contains)))
		{
			SetSelection(group.Items);
			selectedGroup = group;
			var first = group.Items.FirstOrDefault();
			if (first != null)
			{
				// The first item becomes anchor and focus so a later Shift-click extends from it.
				anchorRow = GetRowOfItem(first);
				SetFocusedRow(anchorRow, false);
			}
		}
	}

	private void OnRowMouseDown(VisualLine line, MouseEventArgs e)
	{
		int row = line.Row;
		var rowBounds = GetLineBounds(line);
		mouseDownRow = row;
		// Taken before the selection changes; OnMouseUp uses it for the deferred single selection
		// and click-to-edit.
		mouseDownOnSelectedRow = selection.Contains(rows[row]);

		if (line.Kind == LineKind.SubItem)
		{
			// A sub-item index outside subItems leaves no selected sub-item.
			selectedSubItem = subItems != null && line.SubIndex >= 0 && line.SubIndex < subItems.Count ? subItems[line.SubIndex] : null;
			SetFocusedRow(row, false);
			Invalidate();
			return;
		}
		selectedSubItem = null;

		// The check box column of the select mode toggles the row.
		if (inSelectMode && e.X < rowBounds.Left + SelectColumnDisplayWidth)
		{
			if (!SelectedRows.Remove(row))
				SelectedRows.Add(row);
			anchorRow = row;
			SetFocusedRow(row, false);
			return;
		}

		var column = GetColumnAtPoint(e.Location, rowBounds, row);
		// A left click toggles when the column has a check box binding, edits immediately, or the
		// row was already selected (so the first click selects and the second toggles).
		if (e.Button == MouseButtons.Left && column != null && IsToggleColumn(column, rows[row]) && (column.CheckBoxBinding != null || IsImmediateMode(column.EditMode) || mouseDownOnSelectedRow))
		{
			ToggleValue(column, row);
			if (!column.AllowSelection)
				return;
		}
		// A left click on a column without AllowSelection leaves the selection as it is.
		if (column != null && !column.AllowSelection && e.Button == MouseButtons.Left)
			return;

		bool control = (ModifierKeys & Keys.Control) != 0;
		bool shift = (ModifierKeys & Keys.Shift) != 0;
		if (e.Button == MouseButtons.Left)
		{
			// A plain click on a selected row keeps a multiple selection, so it can be dragged;
			// the mouse up selects the row alone.
			if (!control && !shift && mouseDownOnSelectedRow && selection.Count > 1)
				SetFocusedRow(row, false);
			else
				SelectRow(row, control, shift);
		}
		else if (!mouseDownOnSelectedRow)
		{
			// Another button selects an unselected row alone; on a selected row only focus moves,
			// keeping the selection for the context menu.
			SelectRow(row, false, false);
		}
		else
		{
			SetFocusedRow(row, false);
		}
	}

	/// <summary>
	/// The column under the point of the row (the content tile in the multi-line view).
	/// </summary>
	private DataGridColumn? GetColumnAtPoint(Point point, Rectangle rowBounds, int row)
	{
		// The single-line view hits by x alone; the multi-line view lays out the row's tiles and
		// tests their OuterBounds, padding included, with a null item for a row out of range.
		if (!multiLine)
			return GetColumnAt(point.X, Columns);
		var tiles = LayoutMultilineRow(row >= 0 && row < rows.Count ? rows[row] : null, rowBounds);
		foreach (var pair in tiles)
		{
			if (pair.Value.OuterBounds.Contains(point))
				return pair.Key;
		}
		return null;
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);

		if (resizingColumn != null)
		{
			// New width is start width plus mouse travel, at least Scale(10), stored unscaled:
			// start 100, pressed at x 200, now at 150 gives 50 px, and at scale 1.5 Width becomes
			// 33.
			int width = Math.Max(Scale(10), resizeStartWidth + e.X - resizeStartX);
			resizingColumn.Width = Unscale(width);
			return;
		}

		// Without a button: hover, a VSplit cursor over a resizable border in the header, and the
		// tool tip.
		if (e.Button == MouseButtons.None)
		{
			UpdateHover(e.Location);
			Cursor = e.Y < HeaderHeight && GetResizeColumn(e.X) != null ? Cursors.VSplit : Cursors.Default;
			UpdateToolTip(e.Location);
			return;
		}

		var dragSize = SystemInformation.DragSize;
		// Moved means beyond the system drag rectangle on either axis.
		bool moved = Math.Abs(e.X - mouseDownPoint.X) > dragSize.Width || Math.Abs(e.Y - mouseDownPoint.Y) > dragSize.Height;
		if (headerPressColumn != null)
		{
			// Only marks the reorder; the column is moved on mouse up.
			if (moved)
				reorderingColumn = true;
			return;
		}
		// A drag starts only from a row pressed with the left button and with no editor open; an
		// unselected row is first selected alone so ItemDrag sees it selected.
		if (!dragStarted && moved && mouseDownRow >= 0 && mouseDownButton == MouseButtons.Left && editor == null)
		{
			dragStarted = true;
			if (!selection.Contains(rows[mouseDownRow]))
				SelectRow(mouseDownRow, false, false);
			ItemDrag?.Invoke(this, new DataGridItemDragEventArgs());
		}
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);

		if (resizingColumn != null)
		{
			// Ending a resize raises no click.
			resizingColumn = null;
			return;
		}

		if (headerPressColumn != null)
		{
			var pressed = headerPressColumn;
			headerPressColumn = null;
			// Without movement, a click counts only if released in the header over the pressed
			// column.
			if (reorderingColumn)
				FinishColumnReorder(pressed, e.X);
			else if (e.Y < HeaderHeight && GetColumnAt(e.X, Columns) == pressed)
				OnHeaderClick(pressed, e.Button);
			reorderingColumn = false;
			return;
		}

		// No click after a drag or when the press was not on a row.
		if (dragStarted || mouseDownRow < 0)
			return;

		var line = GetLineAt(e.Location);
		// The release must be on the same row as the press and on an item or sub-item line.
		if (line == null || line.Row != mouseDownRow || line.Kind is not (LineKind.Item or LineKind.SubItem))
			return;

		int row = line.Row;
		var rowBounds = GetLineBounds(line);
		// Sub-item lines hit against SubItemsColumns when there are any, else the main columns.
		var column = line.Kind == LineKind.SubItem ? GetColumnAt(e.X, SubItemsColumns.Count > 0 ? SubItemsColumns : Columns) : GetColumnAtPoint(e.Location, rowBounds, row);
		bool control = (ModifierKeys & Keys.Control) != 0;
		bool shift = (ModifierKeys & Keys.Shift) != 0;
		// Completes the deferred choice from OnMouseDown: a plain click on one row of a multiple
		// selection now selects it alone, except on a column without AllowSelection or in the
		// select mode.
		if (e.Button == MouseButtons.Left && !control && !shift && mouseDownOnSelectedRow && selection.Count > 1 && (column == null || column.AllowSelection) && !inSelectMode)
			SelectRow(row, false, false);

		var cellBounds = column != null ? GetCellBounds(column, rowBounds, row) : rowBounds;
		object? boundObject = line.Kind == LineKind.SubItem && subItems != null ? subItems[line.SubIndex] : rows[row];
		// The point passed is relative to the cell's top-left corner.
		CellClicked?.Invoke(this, new DataGridCellClickedEventArgs(row, column, boundObject, cellBounds, rowBounds, new Point(e.X - cellBounds.Left, e.Y - cellBounds.Top), e.Button));

		// Click-to-edit only on item lines already selected at the press, without modifiers and
		// outside the DoubleClick mode: the first click selects, a later one edits.
		if (e.Button == MouseButtons.Left && column != null && line.Kind == LineKind.Item && mouseDownOnSelectedRow && !control && !shift && editableMode != EditableModeType.DoubleClick)
			StartEditing(row, column, EditModeEnterSource.MouseClickOnCell);
	}

	protected override void OnMouseDoubleClick(MouseEventArgs e)
	{
		base.OnMouseDoubleClick(e);
		if (e.Y < HeaderHeight)
			return;
		var line = GetLineAt(e.Location);
		if (line == null)
			return;
		if (line.Kind == LineKind.GroupHeader && e.Button == MouseButtons.Left)
		{
			SetGroupCollapsed(line.Group!, !line.Group!.Collapsed);
			return;
		}
		if (line.Kind is not (LineKind.Item or LineKind.SubItem))
			return;
		var rowBounds = GetLineBounds(line);
		var column = line.Kind == LineKind.SubItem ? GetColumnAt(e.X, SubItemsColumns.Count > 0 ? SubItemsColumns : Columns) : GetColumnAtPoint(e.Location, rowBounds, line.Row);
		// Double clicks on toggle columns are ignored; the single clicks already flipped the
		// value.
		if (column != null && line.Kind == LineKind.Item && IsToggleColumn(column, rows[line.Row]))
			return;
		var cellBounds = column != null ? GetCellBounds(column, rowBounds, line.Row) : rowBounds;
		object? boundObject = line.Kind == LineKind.SubItem && subItems != null ? subItems[line.SubIndex] : rows[line.Row];
		CellDoubleClicked?.Invoke(this, new DataGridCellClickedEventArgs(line.Row, column, boundObject, cellBounds, rowBounds, new Point(e.X - cellBounds.Left, e.Y - cellBounds.Top), e.Button));
		if (editableMode == EditableModeType.DoubleClick && column != null && line.Kind == LineKind.Item)
			StartEditing(line.Row, column, EditModeEnterSource.MouseDoubleClick);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		// (-1, -1) lies outside RowsArea, so GetRow gives -1 and the hover is cleared.
		UpdateHover(new Point(-1, -1));
		HideToolTip();
	}

	private void UpdateHover(Point point)
	{
		// Acts only when the hovered row changes; both rows are repainted only when a hover color
		// or HoverSelection draws the hover, but the event is always raised.
		int row = GetRow(point);
		if (row == hoveredRow)
			return;
		int old = hoveredRow;
		hoveredRow = row;
		if (!hoveredItemBackColor.IsEmpty || HoverSelection)
		{
			InvalidateWithCheck(old);
			InvalidateWithCheck(row);
		}
		HoveredRowChanged?.Invoke(this, new DataGridHoveredRowChangedEventArgs(old, row));
	}

	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		// When no special menu is shown, base processing shows the control's own context menu.
		if (m.Msg == WM_CONTEXTMENU && ShowSpecialContextMenu(m.LParam))
			return;
		if (m.Msg == WM_MOUSEHWHEEL)
		{
			// The signed delta is the high word of wParam; lParam carries signed 16-bit screen x
			// (low) and y (high), converted to client coordinates. Result zero marks the message
			// handled.
			OnHorizontalWheel(unchecked((short)((long)m.WParam >> 16)), PointToClient(new Point(unchecked((short)(long)m.LParam), unchecked((short)((long)m.LParam >> 16)))));
			m.Result = IntPtr.Zero;
			return;
		}
		base.WndProc(ref m);
	}

	/// <summary>
	/// Shows the context menu of the place clicked when it has one of its own (column header,
	/// group header, sub-item, empty area); otherwise the control's context menu is shown.
	/// </summary>
	private bool ShowSpecialContextMenu(IntPtr lParam)
	{
		long value = (long)lParam;
		Point point;
		// An lParam of -1 means the menu was opened from the keyboard.
		if (unchecked((int)value) == -1)
		{
			// Opened by the keyboard: at the focused row.
			var bounds = focusedRow >= 0 ? GetRowBoundaries(focusedRow) : Rectangle.Empty;
			// No visible focused row places the menu at the top of the rows area; otherwise below
			// the row, 10 scaled pixels in.
			point = bounds.IsEmpty ? new Point(0, HeaderHeight) : new Point(bounds.Left + Scale(10), bounds.Bottom);
		}
		else
		{
			point = PointToClient(new Point(unchecked((short)value), unchecked((short)(value >> 16))));
		}

		ContextMenuStrip? menu = null;
		if (point.Y < HeaderHeight)
		{
			menu = FilterContextMenuStrip;
		}
		else
		{
			var line = GetLineAt(point);
			// Add, load-more and select-header lines, or space below all lines, get the no-data
			// menu only when there are no rows or no line; item lines get null, leaving the
			// control's menu.
			if (line == null || line.Kind is LineKind.AddItem or LineKind.LoadMore or LineKind.SelectHeader)
				menu = rows.Count == 0 || line == null ? NoDataContextMenuStrip : null;
			else if (line.Kind == LineKind.GroupHeader)
				menu = GroupHeaderContextMenuStrip;
			else if (line.Kind == LineKind.SubItem)
				menu = SubItemsContextMenuStrip;
		}
		if (menu == null)
			return false;
		menu.Show(this, point);
		return true;
	}

	#endregion

	#region Column header

	private void OnHeaderMouseDown(MouseEventArgs e)
	{
		// Only the left button starts a resize or a header press.
		if (e.Button != MouseButtons.Left)
			return;
		var resize = GetResizeColumn(e.X);
		if (resize != null)
		{
			// A resize grip wins over pressing the column.
			resizingColumn = resize;
			resizeStartX = e.X;
			resizeStartWidth = resize.DisplayWidth;
			return;
		}
		headerPressColumn = GetColumnAt(e.X, Columns);
	}

	/// <summary>
	/// The column whose right border is at the x coordinate, when the user may resize it.
	/// </summary>
	private DataGridColumn? GetResizeColumn(int x)
	{
		// No column is resizable while the columns are sized to fit.
		if (automaticallyResizeColumnsToFit)
			return null;
		int contentX = x + ScrollX;
		// The grip reaches 3 scaled pixels each side of a right border: a border at 120 with no
		// scroll catches x 117 to 123, and the first matching column wins.
		int grip = Scale(3);
		foreach (var column in Columns)
		{
			int right = column.DisplayLeft + column.DisplayWidth;
			if (!column.UseFixedWidth && column.DisplayWidth > 0 && Math.Abs(contentX - right) <= grip)
				return column;
		}
		return null;
	}

	private void OnHeaderClick(DataGridColumn column, MouseButtons button)
	{
		ColumnHeaderClicked?.Invoke(this, new DataGridColumnHeaderClickedEventArgs(column, button));
		// ColumnHeaderClicked fires for any button; sorting needs useSorting and the left button.
		if (!useSorting || button != MouseButtons.Left)
			return;
		var cancel = new DataGridCellColumnCancelEventArgs(column);
		BeforeSortChanging?.Invoke(this, cancel);
		if (cancel.Cancel)
			return;
		// The same column flips the order; another column starts ascending. Rebuild is requested
		// before SortChanged is raised.
		if (sortColumn == column)
		{
			sortOrder = sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
		}
		else
		{
			sortColumn = column;
			sortOrder = SortOrder.Ascending;
		}
		RequestRebuild();
		SortChanged?.Invoke(this, new DataGridSortChangedEventArgs(column, sortOrder));
	}

	private void FinishColumnReorder(DataGridColumn column, int x)
	{
		int oldIndex = Columns.IndexOf(column);
		var target = GetColumnAt(Math.Max(0, x), Columns);
		// A drop on no column goes last when right of all columns, else first; x is clamped at 0
		// before the hit test.
		int newIndex = target != null ? Columns.IndexOf(target) : (x + ScrollX >= columnsWidth ? Columns.Count - 1 : 0);
		if (oldIndex < 0 || newIndex == oldIndex)
			return;
		var cancel = new DataGridCellColumnCancelEventArgs(column);
		BeforeColumnReordering?.Invoke(this, cancel);
		if (cancel.Cancel)
			return;
		Columns.Move(oldIndex, newIndex);
	}

	#endregion

	#region Check boxes

	/// <summary>
	/// Flips the boolean value of the column (its check box) in the row, as an edit of the user.
	/// </summary>
	private void ToggleValue(DataGridColumn column, int row)
	{
		// Out-of-range rows and disabled check boxes are skipped; the path is the check box
		// binding, else the column binding.
		if (row < 0 || row >= rows.Count)
			return;
		var item = rows[row];
		var checkBox = column.CheckBoxBinding;
		if (checkBox != null && !IsCheckBoxEnabled(checkBox, item))
			return;
		string? path = checkBox?.Binding ?? column.Binding;
		if (string.IsNullOrEmpty(path))
			return;
		// Anything other than true, null included, reads as false, so the write stores true.
		bool current = PropertyPathAccessor.GetValue(item, path) is true;
		WriteValue(row, column, item, path!, !current);
	}

	private static bool IsCheckBoxEnabled(CheckBoxBinding binding, object item)
	{
		// Enabled unless EnabledBinding yields exactly false; null or non-bool values count as
		// enabled.
		return string.IsNullOrEmpty(binding.EnabledBinding) || PropertyPathAccessor.GetValue(item, binding.EnabledBinding) is not false;
	}

	#endregion

	#region Tool tips and swipes

	private void UpdateToolTip(Point point)
	{
		if (toolTip == null)
			return;
		string? text = null;
		var line = GetLineAt(point);
		DataGridColumn? column = null;
		int row = -1;
		// Only item lines get tips; elsewhere column and row reset and the text becomes null.
		if (line != null && line.Kind == LineKind.Item)
		{
			var rowBounds = GetLineBounds(line);
			row = line.Row;
			column = GetColumnAtPoint(point, rowBounds, row);
			if (column == toolTipColumn && row == toolTipRow)
				return;
			if (column != null)
				text = GetToolTipText(column, row, GetCellBounds(column, rowBounds, row));
		}
		toolTipColumn = column;
		toolTipRow = row;
		// SetToolTip runs only when the text changes; an empty string removes the tip.
		if (text == toolTipText)
			return;
		toolTipText = text;
		toolTip.SetToolTip(this, text ?? string.Empty);
	}

	/// <summary>
	/// The tool tip of the cell: the full text when the cell cuts it off (as the tool tip mode
	/// asks), or what the CellNeedToolTip event gives.
	/// </summary>
	private string? GetToolTipText(DataGridColumn column, int row, Rectangle cellBounds)
	{
		var item = rows[row];
		string cellText = column.ShowsText() ? GetCellText(column, item, row) : string.Empty;
		string? text = null;
		// Overflow check: the full text becomes the tip when its one-line width exceeds the cell
		// width less horizontal spacing, e.g. cell 100 with spacing 4 each side leaves 92, so a
		// 110 px text qualifies.
		if (ContentTooltipMode is not (ToolTipMode.None or ToolTipMode.Custom) && cellText.Length > 0)
		{
			var inner = cellBounds;
			var spacing = Scale(column.CellSpacing);
			int available = inner.Width - spacing.Horizontal;
			int needed = MeasureUtils.MeasureLineWidth(cellText, GetCellFont(column, item, row));
			if (needed > available)
				text = cellText;
		}

		// The handler gets the overflow text or empty; its Action picks e.Text, the column's
		// header text or the cell text, and the default case takes e.Text only when it is
		// non-empty and different. Empty results mean no tip.
		if (CellNeedToolTip != null)
		{
			var e = new DataGridNeedToolTipEventArgs(row, column, item, text ?? string.Empty);
			CellNeedToolTip(this, e);
			switch (e.Action)
			{
				case CustomToolTipAction.Show:
				case CustomToolTipAction.Change:
				case CustomToolTipAction.SetText:
				case CustomToolTipAction.UseProvidedToolTipText:
				case CustomToolTipAction.MultiLineText:
					text = e.Text;
					break;
				case CustomToolTipAction.ColumnText:
					text = column.Text;
					break;
				case CustomToolTipAction.CellTag:
					text = cellText;
					break;
				default:
					if (!string.IsNullOrEmpty(e.Text) && e.Text != (text ?? string.Empty))
						text = e.Text;
					break;
			}
		}
		return string.IsNullOrEmpty(text) ? null : text;
	}

	private void HideToolTip()
	{
		toolTipColumn = null;
		toolTipRow = -1;
		// The tool tip is reset only when something is shown.
		if (toolTip != null && toolTipText != null)
		{
			toolTipText = null;
			toolTip.SetToolTip(this, string.Empty);
		}
	}

	/// <summary>
	/// Horizontal scrolling over a row swipes it: past a short distance the owner is asked for the
	/// swipe (RowSwipeStart), past a longer one it is performed (RowSwipeActionPerformed).
	/// Elsewhere it scrolls the columns.
	/// </summary>
	private void OnHorizontalWheel(int delta, Point point)
	{
		var line = GetLineAt(point);
		// The swipe target is the row item on item lines or the group on group headers.
		object? bound = line?.Kind == LineKind.Item ? rows[line.Row] : line?.Kind == LineKind.GroupHeader ? line.Group : null;
		if (line == null || bound == null || (RowSwipeStart == null && RowSwipeActionPerformed == null))
		{
			if (showHScroll)
				hScroll.Value = Math.Max(0, Math.Min(MaxScrollValue(hScroll), hScroll.Value + delta * hScroll.SmallChange / 120));
			return;
		}
		switch (swipeTracker.Add(lines.IndexOf(line), delta))
		{
			case 1:
			{
				// A negative tracked distance means a left swipe.
				var e = new DataGridRowSwipeEventArgs(bound, swipeTracker.Distance < 0 ? RowSwipeDirection.Left : RowSwipeDirection.Right);
				RowSwipeStart?.Invoke(this, e);
				// A cancelled start resets the tracker, so a performed swipe needs a new start.
				if (e.Cancel)
					swipeTracker.Reset();
				else
					swipeActionTag = e.ActionTag;
				break;
			}
			case 2:
				RowSwipeActionPerformed?.Invoke(this, new DataGridRowSwipeActionEventArgs(bound, swipeActionTag));
				swipeActionTag = null;
				break;
		}
	}

	#endregion
}
