using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// Items shown as chips that flow in rows (attachments, categories). When the rows do not fit,
/// up and down arrows at the right scroll them a row at a time. Chips can be selected with the
/// mouse and the keyboard and removed with Delete (unless ReadOnly). Subclasses measure and draw
/// the chips (GetItemWidth, DrawItem).
/// </summary>
public class ControlItemClouds<T> : Control where T : class
{
	/// <summary>
	/// A chip with its place in the control.
	/// </summary>
	public class ItemWithBounds
	{
		public ItemWithBounds(T item)
		{
			Item = item;
		}

		public T Item { get; set; }

		public Rectangle Bounds { get; set; }

		/// <summary>
		/// True when the chip must be measured again (its text or image changed).
		/// </summary>
		public bool SizeDirty { get; set; } = true;
	}

	/// <summary>
	/// The chips, in order, with their places.
	/// </summary>
	protected List<ItemWithBounds> itemsWithBounds = new List<ItemWithBounds>();

	/// <summary>
	/// The selected chips.
	/// </summary>
	protected List<ItemWithBounds> selectedItemsWithBounds = new List<ItemWithBounds>();

	/// <summary>
	/// The chip with the keyboard focus.
	/// </summary>
	protected ItemWithBounds? focusedItem;

	/// <summary>
	/// True while the left mouse button is down over a chip.
	/// </summary>
	protected bool mouseDown;

	/// <summary>
	/// True while chips are being dragged out of the control.
	/// </summary>
	protected bool dragged;

	protected int upDownButtonsWidth = 16;
	protected int cloudHorizontalSpacing = 4;
	protected int cloudVerticalSpacing = 3;
	protected int cloudTextPadding = 6;

	private int firstVisibleRow;
	private int rowCount;
	/// <summary>Whether the mouse is over the up (down) scrolling arrow.</summary>
	protected bool mouseOverButtonUp;
	protected bool mouseOverButtonDown;

	public ControlItemClouds()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
		TabStop = true;
	}

	#region Items

	/// <summary>
	/// The items, in order.
	/// </summary>
	[Browsable(false)]
	public IEnumerable<T> Items => itemsWithBounds.Select(i => i.Item).ToList();

	/// <summary>
	/// The selected items.
	/// </summary>
	[Browsable(false)]
	public IEnumerable<T> SelectedItems => selectedItemsWithBounds.Select(i => i.Item).ToList();

	[Browsable(false)]
	public int ItemsCount => itemsWithBounds.Count;

	[Browsable(false)]
	public bool HasItems => itemsWithBounds.Count > 0;

	/// <summary>
	/// Raised when items were added or removed (or changed their text).
	/// </summary>
	public event EventHandler? ItemsChanged;

	public void AddItem(T item)
	{
		AddItemsRange(new[] { item });
	}

	public void AddItemsRange(IEnumerable<T> items)
	{
		foreach (T item in items)
			itemsWithBounds.Add(new ItemWithBounds(item));
		OnItemsChanged(EventArgs.Empty);
	}

	public void RemoveItem(T item)
	{
		ItemWithBounds? found = itemsWithBounds.FirstOrDefault(i => i.Item == item);
		if (found == null)
			return;
		itemsWithBounds.Remove(found);
		selectedItemsWithBounds.Remove(found);
		if (focusedItem == found)
			focusedItem = null;
		ItemsRemoved(new List<T> { item });
		OnItemsChanged(EventArgs.Empty);
	}

	public void ClearItems()
	{
		if (itemsWithBounds.Count == 0)
			return;
		List<T> removed = itemsWithBounds.Select(i => i.Item).ToList();
		itemsWithBounds.Clear();
		selectedItemsWithBounds.Clear();
		focusedItem = null;
		ItemsRemoved(removed);
		OnItemsChanged(EventArgs.Empty);
	}

	/// <summary>
	/// Removes the selected chips (the Delete key).
	/// </summary>
	protected void removeSelectedItems()
	{
		if (ReadOnly || NoInteraction || selectedItemsWithBounds.Count == 0)
			return;
		List<T> removed = selectedItemsWithBounds.Select(i => i.Item).ToList();
		itemsWithBounds.RemoveAll(i => selectedItemsWithBounds.Contains(i));
		selectedItemsWithBounds.Clear();
		focusedItem = null;
		ItemsRemoved(removed);
		OnItemsChanged(EventArgs.Empty);
	}

	/// <summary>
	/// Called after items were removed by the user or the code.
	/// </summary>
	protected virtual void ItemsRemoved(List<T> removedItems)
	{
	}

	protected virtual void OnItemsChanged(EventArgs e)
	{
		LayoutItems();
		Invalidate();
		ItemsChanged?.Invoke(this, e);
	}

	/// <summary>
	/// The chip at the client point, or null.
	/// </summary>
	public ItemWithBounds? GetItemAtPosition(Point point)
	{
		return itemsWithBounds.FirstOrDefault(i => !i.Bounds.IsEmpty && i.Bounds.Contains(point));
	}

	#endregion

	#region Appearance

	/// <summary>
	/// True when the chips only show (no selection, no menu, no dragging).
	/// </summary>
	[DefaultValue(false)]
	public bool NoInteraction { get; set; }

	/// <summary>
	/// True when the chips cannot be removed.
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly { get; set; }

	/// <summary>
	/// True when the chips wrap into several rows; false keeps them in one row.
	/// </summary>
	[DefaultValue(true)]
	public bool AllowLineBreak { get; set; } = true;

	/// <summary>
	/// How many rows are shown at most; the others are reached with the arrows (0: all).
	/// </summary>
	[DefaultValue(0)]
	public int MaxVisibleLines { get; set; }

	/// <summary>
	/// The height of a row of chips.
	/// </summary>
	[Browsable(false)]
	public int RowHeight => Font.Height + 2 * cloudVerticalSpacing + 4;

	protected virtual Color ActiveArrowsColor => ForeColor;

	protected virtual Color InactiveArrowsColor => SystemColors.GrayText;

	/// <summary>
	/// The width of the chip of the item.
	/// </summary>
	protected virtual int GetItemWidth(T item)
	{
		return TextRenderer.MeasureText(item.ToString(), Font).Width + 2 * cloudTextPadding;
	}

	/// <summary>
	/// Draws the chip of the item.
	/// </summary>
	protected virtual void DrawItem(T item, Graphics gr, Rectangle itemBounds)
	{
		bool selected = selectedItemsWithBounds.Any(i => i.Item == item);
		using (var brush = new SolidBrush(selected ? SystemColors.Highlight : SystemColors.ControlLight))
			gr.FillRectangle(brush, itemBounds);
		TextRenderer.DrawText(gr, item.ToString(), Font, itemBounds, selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
	}

	#endregion

	#region Layout and painting

	private int VisibleRows => MaxVisibleLines > 0 ? Math.Min(MaxVisibleLines, Math.Max(1, rowCount)) : Math.Max(1, rowCount);

	private bool ArrowsNeeded => rowCount > VisibleRows || (rowCount > 1 && ClientSize.Height < rowCount * RowHeight + Padding.Vertical);

	/// <summary>
	/// Places the chips in rows.
	/// </summary>
	protected void LayoutItems()
	{
		int right = ClientSize.Width - Padding.Right - upDownButtonsWidth;
		int x = Padding.Left;
		int row = 0;
		foreach (ItemWithBounds item in itemsWithBounds)
		{
			int width = Math.Min(GetItemWidth(item.Item), Math.Max(1, right - Padding.Left));
			item.SizeDirty = false;
			if (x > Padding.Left && x + width > right && AllowLineBreak)
			{
				row++;
				x = Padding.Left;
			}
			item.Bounds = new Rectangle(x, Padding.Top + (row - firstVisibleRow) * RowHeight + cloudVerticalSpacing, width, RowHeight - 2 * cloudVerticalSpacing);
			x += width + cloudHorizontalSpacing;
		}
		rowCount = itemsWithBounds.Count == 0 ? 0 : row + 1;
		firstVisibleRow = Math.Max(0, Math.Min(firstVisibleRow, rowCount - VisibleRows));
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		LayoutItems();
		int rows = Math.Max(1, VisibleRows);
		int width = itemsWithBounds.Count == 0 ? Padding.Horizontal : itemsWithBounds.Max(i => i.Bounds.Right) + Padding.Right + upDownButtonsWidth;
		return new Size(width, rows * RowHeight + Padding.Vertical);
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);
		LayoutItems();
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		foreach (ItemWithBounds item in itemsWithBounds)
			item.SizeDirty = true;
		LayoutItems();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		e.Graphics.Clear(BackColor);
		if (itemsWithBounds.Any(i => i.SizeDirty))
			LayoutItems();
		foreach (ItemWithBounds item in itemsWithBounds)
		{
			if (item.Bounds.Bottom > 0 && item.Bounds.Top < ClientSize.Height)
				DrawItem(item.Item, e.Graphics, item.Bounds);
		}
		if (ArrowsNeeded)
			DrawArrows(e.Graphics);
	}

	private Rectangle UpArrowBounds => new Rectangle(ClientSize.Width - upDownButtonsWidth, 0, upDownButtonsWidth, ClientSize.Height / 2);

	private Rectangle DownArrowBounds => new Rectangle(ClientSize.Width - upDownButtonsWidth, ClientSize.Height / 2, upDownButtonsWidth, ClientSize.Height - ClientSize.Height / 2);

	private void DrawArrows(Graphics g)
	{
		DrawArrow(g, UpArrowBounds, true, firstVisibleRow > 0, mouseOverButtonUp);
		DrawArrow(g, DownArrowBounds, false, firstVisibleRow + VisibleRows < rowCount, mouseOverButtonDown);
	}

	private void DrawArrow(Graphics g, Rectangle bounds, bool up, bool enabled, bool hover)
	{
		int size = Math.Max(3, Math.Min(bounds.Width, bounds.Height) / 3);
		int cx = bounds.Left + bounds.Width / 2;
		int cy = bounds.Top + bounds.Height / 2;
		Point[] points = up
			? new[] { new Point(cx - size, cy + size / 2), new Point(cx + size, cy + size / 2), new Point(cx, cy - size / 2) }
			: new[] { new Point(cx - size, cy - size / 2), new Point(cx + size, cy - size / 2), new Point(cx, cy + size / 2) };
		using (var brush = new SolidBrush(enabled ? (hover ? ActiveArrowsColor : Color.FromArgb(200, ActiveArrowsColor)) : InactiveArrowsColor))
			g.FillPolygon(brush, points);
	}

	private void ScrollRows(int delta)
	{
		int first = Math.Max(0, Math.Min(firstVisibleRow + delta, rowCount - VisibleRows));
		if (first == firstVisibleRow)
			return;
		firstVisibleRow = first;
		LayoutItems();
		Invalidate();
	}

	#endregion

	#region Mouse and keyboard

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (ArrowsNeeded && UpArrowBounds.Contains(e.Location))
		{
			ScrollRows(-1);
			return;
		}
		if (ArrowsNeeded && DownArrowBounds.Contains(e.Location))
		{
			ScrollRows(1);
			return;
		}
		if (NoInteraction)
			return;
		Focus();
		ItemWithBounds? item = GetItemAtPosition(e.Location);
		if (item == null)
		{
			selectedItemsWithBounds.Clear();
			Invalidate();
			return;
		}
		mouseDown = e.Button == MouseButtons.Left;
		if ((ModifierKeys & Keys.Control) != 0)
		{
			if (!selectedItemsWithBounds.Remove(item))
				selectedItemsWithBounds.Add(item);
		}
		else if (!selectedItemsWithBounds.Contains(item) || e.Button == MouseButtons.Left)
		{
			selectedItemsWithBounds.Clear();
			selectedItemsWithBounds.Add(item);
		}
		focusedItem = item;
		Invalidate();
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		mouseDown = false;
		dragged = false;
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		bool up = ArrowsNeeded && UpArrowBounds.Contains(e.Location);
		bool down = ArrowsNeeded && DownArrowBounds.Contains(e.Location);
		if (up != mouseOverButtonUp || down != mouseOverButtonDown)
		{
			mouseOverButtonUp = up;
			mouseOverButtonDown = down;
			Invalidate();
		}
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		mouseOverButtonUp = mouseOverButtonDown = false;
		Invalidate();
	}

	protected override void OnMouseWheel(MouseEventArgs e)
	{
		base.OnMouseWheel(e);
		if (ArrowsNeeded)
			ScrollRows(-Math.Sign(e.Delta));
	}

	protected override bool IsInputKey(Keys keyData)
	{
		switch (keyData & Keys.KeyCode)
		{
			case Keys.Left:
			case Keys.Right:
				return true;
		}
		return base.IsInputKey(keyData);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (NoInteraction || itemsWithBounds.Count == 0)
			return;
		int index = focusedItem == null ? -1 : itemsWithBounds.IndexOf(focusedItem);
		switch (e.KeyCode)
		{
			case Keys.Delete:
			case Keys.Back:
				removeSelectedItems();
				e.Handled = true;
				return;
			case Keys.Left:
				index = Math.Max(0, index - 1);
				break;
			case Keys.Right:
				index = Math.Min(itemsWithBounds.Count - 1, index + 1);
				break;
			case Keys.A when e.Control:
				selectAll();
				e.Handled = true;
				return;
			default:
				return;
		}
		focusedItem = itemsWithBounds[index];
		selectedItemsWithBounds.Clear();
		selectedItemsWithBounds.Add(focusedItem);
		Invalidate();
		e.Handled = true;
	}

	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		Invalidate();
	}

	#endregion

	/// <summary>The form the control is on (the owner of the dialogs the chips open), or null.</summary>
	protected Form? ParentForm => FindForm();

	/// <summary>Selects every chip.</summary>
	protected void selectAll()
	{
		selectedItemsWithBounds = new List<ItemWithBounds>(itemsWithBounds);
		Invalidate();
	}
}
