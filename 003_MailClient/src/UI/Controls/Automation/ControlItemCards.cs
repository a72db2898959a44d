using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Controls.Automation;

/// <summary>
/// A view of items as cards in rows (contacts, attachments, wizard choices): the cards fill the
/// width row by row and scroll vertically; a card can be focused and selected with the mouse or
/// the keyboard. Subclasses draw the cards (DrawCard).
/// </summary>
public class ControlItemCards<T> : ControlItemCardsNonGeneric where T : class
{
	/// <summary>
	/// The state of a scroll bar of the view.
	/// </summary>
	public class ScrollInfo
	{
		public int Value { get; internal set; }

		public int LargeChange { get; internal set; }

		public int MaxValue { get; internal set; }

		public bool Visible { get; internal set; }

		public bool Enabled { get; internal set; }
	}

	private readonly VScrollBar scrollBar;
	private IList<T> items = new List<T>();
	private readonly List<T> selectedItems = new List<T>();
	private T? focusedItem;
	private Size cardSize = new Size(200, 100);
	private int cardsVerticalSpace = 10;
	private int cardsHorizontalSpace = 10;
	private bool stretchItems;

	public ControlItemCards()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
		scrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		scrollBar.ValueChanged += (s, e) => Invalidate();
		Controls.Add(scrollBar);
		TabStop = true;
	}

	#region Items

	/// <summary>
	/// All items shown, in order.
	/// </summary>
	[Browsable(false)]
	public IList<T> AllItems => items;

	[Browsable(false)]
	public int ItemsCount => items.Count;

	/// <summary>
	/// The selected items.
	/// </summary>
	[Browsable(false)]
	public List<T> SelectedItems => selectedItems;

	/// <summary>
	/// The focused item (null when there is none).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public T? FocusedItem
	{
		get => focusedItem;
		set
		{
			if (Equals(focusedItem, value))
				return;
			focusedItem = value;
			if (value != null && !selectedItems.Contains(value))
			{
				selectedItems.Clear();
				selectedItems.Add(value);
			}
			if (value != null)
				ScrollToItem(value);
			Invalidate();
			FocusedItemChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// The menu shown for a card (null: none).
	/// </summary>
	[DefaultValue(null)]
	public ContextMenuStrip? ItemsContextMenu { get; set; }

	/// <summary>
	/// True when the items cannot be changed from the view (e.g. deleted with the Delete key).
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly { get; set; }

	public event EventHandler? FocusedItemChanged;

	public event EventHandler<ItemsCountChangedEventArgs>? ItemsCountChanged;

	/// <summary>
	/// Raised when a card was double-clicked (or Enter pressed on the focused card).
	/// </summary>
	public event EventHandler? ItemDoubleClicked;

	/// <summary>
	/// Shows the items; a list that raises ListChanged (e.g. a binding list) keeps the view up to date.
	/// </summary>
	public void SetItemList(IList<T> list)
	{
		if (items is IBindingList oldBinding)
			oldBinding.ListChanged -= Items_ListChanged;
		items = list ?? new List<T>();
		if (items is IBindingList binding)
			binding.ListChanged += Items_ListChanged;
		selectedItems.Clear();
		focusedItem = null;
		UpdateScrollBar();
		Invalidate();
		ItemsCountChanged?.Invoke(this, new ItemsCountChangedEventArgs(-1, items.Count));
	}

	private void Items_ListChanged(object? sender, ListChangedEventArgs e)
	{
		selectedItems.RemoveAll(i => !items.Contains(i));
		if (focusedItem != null && !items.Contains(focusedItem))
			focusedItem = null;
		UpdateScrollBar();
		Invalidate();
		ItemsCountChanged?.Invoke(this, new ItemsCountChangedEventArgs(-1, items.Count));
	}

	/// <summary>
	/// The item at the index (null when out of range).
	/// </summary>
	public T? GetItem(int index) => index >= 0 && index < items.Count ? items[index] : null;

	/// <summary>
	/// The item whose card is at the client point (null: none).
	/// </summary>
	public T? GetItemByPosition(Point point)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (GetCardBounds(i).Contains(point))
				return items[i];
		}
		return null;
	}

	#endregion

	#region Layout

	/// <summary>
	/// The size of a card (before scaling).
	/// </summary>
	public virtual Size CardSize
	{
		get => cardSize;
		set
		{
			cardSize = value;
			UpdateScrollBar();
			Invalidate();
		}
	}

	/// <summary>
	/// The space between two rows of cards (before scaling).
	/// </summary>
	[DefaultValue(10)]
	public int CardsVerticalSpace
	{
		get => cardsVerticalSpace;
		set
		{
			cardsVerticalSpace = value;
			UpdateScrollBar();
			Invalidate();
		}
	}

	/// <summary>
	/// The space between two cards of a row (before scaling).
	/// </summary>
	[DefaultValue(10)]
	public int CardsHorizontalSpace
	{
		get => cardsHorizontalSpace;
		set
		{
			cardsHorizontalSpace = value;
			Invalidate();
		}
	}

	/// <summary>
	/// True when the cards of a row are widened to fill the width.
	/// </summary>
	[DefaultValue(false)]
	public bool StretchItems
	{
		get => stretchItems;
		set
		{
			stretchItems = value;
			Invalidate();
		}
	}

	[Browsable(false)]
	public ScrollInfo HScrollInfo => new ScrollInfo();

	[Browsable(false)]
	public ScrollInfo VScrollInfo => new ScrollInfo
	{
		Value = scrollBar.Value,
		LargeChange = scrollBar.LargeChange,
		MaxValue = Math.Max(1, scrollBar.Maximum),
		Visible = scrollBar.Visible,
		Enabled = scrollBar.Enabled,
	};

	private Size ScaledCardSize => ScaleSize(CardSize);

	private int ContentWidth => ClientSize.Width - (scrollBar.Visible ? scrollBar.Width : 0) - Padding.Horizontal;

	private int Columns
	{
		get
		{
			int space = Scale(cardsHorizontalSpace);
			return Math.Max(1, (ContentWidth + space) / Math.Max(1, ScaledCardSize.Width + space));
		}
	}

	private Rectangle GetCardBounds(int index)
	{
		Size size = ScaledCardSize;
		int hSpace = Scale(cardsHorizontalSpace);
		int vSpace = Scale(cardsVerticalSpace);
		int columns = Columns;
		int width = stretchItems ? (ContentWidth - (columns - 1) * hSpace) / columns : size.Width;
		int column = index % columns;
		int row = index / columns;
		return new Rectangle(Padding.Left + column * (width + hSpace), Padding.Top + row * (size.Height + vSpace) - scrollBar.Value, width, size.Height);
	}

	/// <summary>
	/// The bounds of the item's card in client coordinates.
	/// </summary>
	public Rectangle getItemBounds(T item)
	{
		int index = items.IndexOf(item);
		return index < 0 ? Rectangle.Empty : GetCardBounds(index);
	}

	/// <summary>
	/// True when the item's card is (partly) in view.
	/// </summary>
	public bool isItemVisible(T item)
	{
		Rectangle bounds = getItemBounds(item);
		return !bounds.IsEmpty && bounds.IntersectsWith(ClientRectangle);
	}

	/// <summary>
	/// Scrolls so that the item's card is in view.
	/// </summary>
	public void ScrollToItem(T item)
	{
		Rectangle bounds = getItemBounds(item);
		if (bounds.IsEmpty || !scrollBar.Visible)
			return;
		int value = scrollBar.Value;
		if (bounds.Top < 0)
			value += bounds.Top - Padding.Top;
		else if (bounds.Bottom > ClientSize.Height)
			value += bounds.Bottom - ClientSize.Height + Padding.Bottom;
		scrollBar.Value = Math.Max(scrollBar.Minimum, Math.Min(value, scrollBar.Maximum - scrollBar.LargeChange + 1));
	}

	private void UpdateScrollBar()
	{
		int rows = (items.Count + Columns - 1) / Columns;
		int vSpace = Scale(cardsVerticalSpace);
		int contentHeight = rows * (ScaledCardSize.Height + vSpace) + Padding.Vertical;
		bool needed = contentHeight > ClientSize.Height && ClientSize.Height > 0;
		scrollBar.Visible = needed;
		if (needed)
		{
			scrollBar.Maximum = contentHeight;
			scrollBar.LargeChange = Math.Max(1, ClientSize.Height);
			scrollBar.SmallChange = Math.Max(1, ScaledCardSize.Height / 4);
			scrollBar.Value = Math.Min(scrollBar.Value, Math.Max(0, contentHeight - ClientSize.Height));
		}
		else
		{
			scrollBar.Value = 0;
		}
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		UpdateScrollBar();
	}

	/// <summary>
	/// The value scaled from 96 DPI to the control's DPI.
	/// </summary>
	protected int Scale(int value) => (int)Math.Round(value * DeviceDpi / 96f);

	protected Size ScaleSize(Size size) => new Size(Scale(size.Width), Scale(size.Height));

	#endregion

	#region Painting

	protected override void OnPaint(PaintEventArgs e)
	{
		e.Graphics.Clear(BackColor);
		for (int i = 0; i < items.Count; i++)
		{
			Rectangle bounds = GetCardBounds(i);
			if (!bounds.IntersectsWith(e.ClipRectangle))
				continue;
			T item = items[i];
			bool selected = selectedItems.Contains(item);
			Color background = selected ? (Focused ? CardSelectedBackground : CardSelectedInactiveBackground) : CardBackground;
			using (var brush = new SolidBrush(background))
				e.Graphics.FillRectangle(brush, bounds);
			using (var pen = new Pen(selected ? CardSelectedBorder : CardBorder))
				e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			DrawCard(e.Graphics, item, bounds, selected);
			if (Focused && Equals(item, focusedItem))
				ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(bounds, -2, -2));
		}
	}

	/// <summary>
	/// Draws the content of a card (the background and border are drawn already).
	/// </summary>
	protected virtual void DrawCard(Graphics graphics, T item, Rectangle bounds, bool selected)
	{
		TextRenderer.DrawText(graphics, item.ToString(), Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
	}

	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		Invalidate();
	}

	protected override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		Invalidate();
	}

	#endregion

	#region Mouse and keyboard

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		Focus();
		T? item = GetItemByPosition(e.Location);
		if (item == null)
			return;
		if ((ModifierKeys & Keys.Control) != 0)
		{
			if (!selectedItems.Remove(item))
				selectedItems.Add(item);
			focusedItem = item;
			Invalidate();
			FocusedItemChanged?.Invoke(this, EventArgs.Empty);
		}
		else if (e.Button == MouseButtons.Left || !selectedItems.Contains(item))
		{
			selectedItems.Clear();
			FocusedItem = item;
			if (!selectedItems.Contains(item))
				selectedItems.Add(item);
			Invalidate();
		}
		if (e.Button == MouseButtons.Right && ItemsContextMenu != null)
			ItemsContextMenu.Show(this, e.Location);
	}

	protected override void OnMouseDoubleClick(MouseEventArgs e)
	{
		base.OnMouseDoubleClick(e);
		if (e.Button == MouseButtons.Left && GetItemByPosition(e.Location) != null)
			ItemDoubleClicked?.Invoke(this, EventArgs.Empty);
	}

	protected override void OnMouseWheel(MouseEventArgs e)
	{
		base.OnMouseWheel(e);
		if (!scrollBar.Visible)
			return;
		int value = scrollBar.Value - Math.Sign(e.Delta) * scrollBar.SmallChange * 3;
		scrollBar.Value = Math.Max(scrollBar.Minimum, Math.Min(value, scrollBar.Maximum - scrollBar.LargeChange + 1));
	}

	protected override bool IsInputKey(Keys keyData)
	{
		switch (keyData & Keys.KeyCode)
		{
			case Keys.Left:
			case Keys.Right:
			case Keys.Up:
			case Keys.Down:
				return true;
		}
		return base.IsInputKey(keyData);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (items.Count == 0)
			return;
		int index = focusedItem == null ? -1 : items.IndexOf(focusedItem);
		int next = index;
		switch (e.KeyCode)
		{
			case Keys.Left: next = index - 1; break;
			case Keys.Right: next = index + 1; break;
			case Keys.Up: next = index - Columns; break;
			case Keys.Down: next = index < 0 ? 0 : index + Columns; break;
			case Keys.Home: next = 0; break;
			case Keys.End: next = items.Count - 1; break;
			case Keys.Enter:
				if (focusedItem != null)
					ItemDoubleClicked?.Invoke(this, EventArgs.Empty);
				return;
			default:
				return;
		}
		next = Math.Max(0, Math.Min(items.Count - 1, next));
		selectedItems.Clear();
		FocusedItem = items[next];
		e.Handled = true;
	}

	#endregion
}
