using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Themed tool bar whose items are child controls (<see cref="ToolStripItem"/>). Items are laid
/// out in a row in a left and a right group, ordered by their groups; items that do not fit,
/// and items placed in the overflow, go into the drop-down of the More button.
/// </summary>
public class ControlToolStrip : Control
{
	private readonly ToolStripItemCollection items;
	private readonly List<ToolStripItemGroup> itemGroups = new List<ToolStripItemGroup>();
	private Padding itemsMargin = new Padding(2);
	private Padding itemsPadding = Padding.Empty;
	private ToolStripAlignment itemsAlignment = ToolStripAlignment.Left;
	private ToolStripVerticalAlignment verticalItemsAlignment = ToolStripVerticalAlignment.Center;
	private MoreButtonVisibility moreButtonKind = MoreButtonVisibility.OnlyWhenWindowIsSmaller;
	private MoreButtonAlignment moreButtonAlignment = MoreButtonAlignment.Middle;
	private bool forcedIconsOnly;
	private ControlToolStripButton moreButton;
	private readonly List<ToolStripItem> overflowItems = new List<ToolStripItem>();
	private ContextMenuStrip hookedContextMenu;

	public ControlToolStrip()
	{
		items = new ToolStripItemCollection(this);
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
	}

	#region Properties

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ToolStripItemCollection Items => items;

	/// <summary>
	/// The groups, in display order; see <see cref="RefreshGroups"/>.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public List<ToolStripItemGroup> ItemGroups => itemGroups;

	/// <summary>
	/// The space around each item.
	/// </summary>
	public Padding ItemsMargin
	{
		get => itemsMargin;
		set { itemsMargin = value; PerformLayout(); }
	}

	/// <summary>
	/// The padding given to every button of the strip.
	/// </summary>
	public Padding ItemsPadding
	{
		get => itemsPadding;
		set
		{
			itemsPadding = value;
			foreach (ControlToolStripButton button in items.OfType<ControlToolStripButton>())
				button.Padding = value;
			PerformLayout();
		}
	}

	[DefaultValue(ToolStripAlignment.Left)]
	public ToolStripAlignment ItemsAlignment
	{
		get => itemsAlignment;
		set { itemsAlignment = value; PerformLayout(); }
	}

	[DefaultValue(ToolStripVerticalAlignment.Center)]
	public ToolStripVerticalAlignment VerticalItemsAlignment
	{
		get => verticalItemsAlignment;
		set { verticalItemsAlignment = value; PerformLayout(); }
	}

	[DefaultValue(MoreButtonVisibility.OnlyWhenWindowIsSmaller)]
	public MoreButtonVisibility MoreButtonKind
	{
		get => moreButtonKind;
		set { moreButtonKind = value; PerformLayout(); }
	}

	[DefaultValue(MoreButtonAlignment.Middle)]
	public MoreButtonAlignment MoreButtonAlignment
	{
		get => moreButtonAlignment;
		set { moreButtonAlignment = value; PerformLayout(); }
	}

	/// <summary>
	/// When true every button shows only its image.
	/// </summary>
	[DefaultValue(false)]
	public bool ForcedIconsOnly
	{
		get => forcedIconsOnly;
		set { forcedIconsOnly = value; PerformLayout(); }
	}

	[DefaultValue(AutoSizeMode.GrowOnly)]
	public AutoSizeMode AutoSizeMode
	{
		get => GetAutoSizeMode();
		set { SetAutoSizeMode(value); PerformLayout(); }
	}

	/// <summary>
	/// Raised before the context menu opens, with the item it was opened on.
	/// </summary>
	public event EventHandler<BeforeContextMenuOpenEventArgs> BeforeContextMenuOpen;

	/// <summary>
	/// Raised when an item of the strip is clicked; the sender is the item.
	/// </summary>
	public event EventHandler ItemClicked;

	#endregion

	#region Groups

	/// <summary>
	/// The items in group order: the items of each group of <see cref="ItemGroups"/> in turn,
	/// then the items of no listed group, each keeping its order in Items.
	/// </summary>
	public IEnumerable<ToolStripItem> GetGroupedItems()
	{
		List<string> order = itemGroups.Select(g => g.GroupName).ToList();
		return items
			.Select((item, index) => (item, index))
			.OrderBy(x =>
			{
				int groupIndex = x.item.GroupKey == null ? -1 : order.IndexOf(x.item.GroupKey);
				return groupIndex < 0 ? order.Count : groupIndex;
			})
			.ThenBy(x => x.index)
			.Select(x => x.item)
			.ToList();
	}

	/// <summary>
	/// Reorders Items by the groups and lays the strip out again.
	/// </summary>
	public void RefreshGroups()
	{
		List<ToolStripItem> ordered = GetGroupedItems().ToList();
		SuspendLayout();
		for (int i = 0; i < ordered.Count; i++)
			items.MoveItem(ordered[i], i);
		ResumeLayout(false);
		PerformLayout();
	}

	#endregion

	#region More button

	/// <summary>
	/// Creates the More button; derived strips can return their own kind of button.
	/// </summary>
	protected virtual ControlToolStripButton CreateMoreButton()
	{
		return new ControlToolStripButton();
	}

	/// <summary>
	/// Sets up the More button after it is created or refreshed.
	/// </summary>
	protected virtual void CustomizeMoreButton(ControlToolStripButton button)
	{
		button.Text = "\u00BB";
		button.DisplayText = "More";
		button.ToolTipText = "More";
		button.Style = ButtonDisplayStyle.Image;
		button.DropDownSplit = false;
		button.DropDownArrowVisible = false;
		button.TabStop = false;
	}

	public bool IsMoreButton(ControlToolStripButton button)
	{
		return button != null && button == moreButton;
	}

	/// <summary>
	/// Creates the More button again (e.g. after a culture change) and lays the strip out.
	/// </summary>
	public void RefreshMoreButton()
	{
		if (moreButton != null)
		{
			Controls.Remove(moreButton);
			moreButton.Dispose();
			moreButton = null;
		}
		PerformLayout();
	}

	private ControlToolStripButton EnsureMoreButton()
	{
		if (moreButton == null)
		{
			moreButton = CreateMoreButton();
			CustomizeMoreButton(moreButton);
			moreButton.DropDownOpening += MoreButton_DropDownOpening;
			Controls.Add(moreButton);
		}
		return moreButton;
	}

	private void MoreButton_DropDownOpening(object sender, CancelEventArgs e)
	{
		ToolStripItemCollectionFill(moreButton.DropDownItems, overflowItems);
		e.Cancel = moreButton.DropDownItems.Count == 0;
	}

	private static void ToolStripItemCollectionFill(System.Windows.Forms.ToolStripItemCollection target, IEnumerable<ToolStripItem> source)
	{
		target.Clear();
		foreach (ToolStripItem item in source)
		{
			if (item is ControlToolStripSeparator)
			{
				if (target.Count > 0 && !(target[target.Count - 1] is ToolStripSeparator))
					target.Add(new ToolStripSeparator());
				continue;
			}
			string text = !string.IsNullOrEmpty(item.DisplayText) ? item.DisplayText : item.Text;
			ToolStripMenuItemEx menuItem = new ToolStripMenuItemEx(text) { Enabled = item.Enabled, Tag = item };
			if (item is ControlToolStripButton button)
			{
				menuItem.ImageList = button.ImageList;
				menuItem.Checked = button.Checked;
				if (button.HasDropDownItems)
				{
					// The button's own drop-down is offered as a submenu that forwards each click.
					foreach (System.Windows.Forms.ToolStripItem sub in button.DropDownItems)
						menuItem.DropDownItems.Add(CreateForwardingItem(sub));
				}
				else
				{
					menuItem.Click += (s, e) => button.PerformClick();
				}
			}
			target.Add(menuItem);
		}
		while (target.Count > 0 && target[target.Count - 1] is ToolStripSeparator)
			target.RemoveAt(target.Count - 1);
	}

	private static System.Windows.Forms.ToolStripItem CreateForwardingItem(System.Windows.Forms.ToolStripItem source)
	{
		if (source is ToolStripSeparator)
			return new ToolStripSeparator();
		ToolStripMenuItem copy = new ToolStripMenuItem(source.Text, source.Image) { Enabled = source.Enabled, Visible = source.Available, Tag = source.Tag };
		if (source is ToolStripMenuItem menuSource)
		{
			copy.Checked = menuSource.Checked;
			foreach (System.Windows.Forms.ToolStripItem sub in menuSource.DropDownItems)
				copy.DropDownItems.Add(CreateForwardingItem(sub));
		}
		if (copy.DropDownItems.Count == 0)
			copy.Click += (s, e) => source.PerformClick();
		return copy;
	}

	#endregion

	#region Layout

	internal void OnItemsChanged()
	{
		PerformLayout();
	}

	internal void HookItem(ToolStripItem item)
	{
		item.Click -= Item_Click;
		item.Click += Item_Click;
	}

	internal void UnhookItem(ToolStripItem item)
	{
		item.Click -= Item_Click;
	}

	private void Item_Click(object sender, EventArgs e)
	{
		ItemClicked?.Invoke(sender, e);
	}

	protected override void OnControlRemoved(ControlEventArgs e)
	{
		base.OnControlRemoved(e);
		if (e.Control is ToolStripItem item && e.Control != moreButton && items.Contains(item) && e.Control.Parent != this)
			items.Remove(item);
	}

	private Size ItemSize(ToolStripItem item)
	{
		if (item is ControlToolStripButton button)
		{
			button.ForcedIconsOnly = forcedIconsOnly;
			if (ItemsWithoutTextPadding.HasValue && !button.HasVisibleText)
				button.Padding = ItemsWithoutTextPadding.Value;
		}
		return item.GetPreferredSize(Size.Empty);
	}

	/// <summary>The margin around an item: buttons that show no text may have their own.</summary>
	private Padding MarginOf(ToolStripItem item)
	{
		if (ItemsWithoutTextMargin.HasValue && item is ControlToolStripButton button && !button.HasVisibleText)
			return ItemsWithoutTextMargin.Value;
		return itemsMargin;
	}

	private bool MoreButtonAlways => moreButtonKind is MoreButtonVisibility.Always or MoreButtonVisibility.Show or MoreButtonVisibility.Right or MoreButtonVisibility.Left;

	private bool MoreButtonNever => moreButtonKind is MoreButtonVisibility.Never or MoreButtonVisibility.Hide;

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);
		LayoutItems();
	}

	private void LayoutItems()
	{
		Rectangle area = DisplayRectangle;
		area = new Rectangle(area.X + Padding.Left, area.Y + Padding.Top, Math.Max(0, area.Width - Padding.Horizontal), Math.Max(0, area.Height - Padding.Vertical));

		List<ToolStripItem> barItems = new List<ToolStripItem>();
		overflowItems.Clear();
		foreach (ToolStripItem item in items)
		{
			bool available = item.IsAvailable && !ToolStripItem.IsHiddenPosition(item.Position);
			if (!available)
				item.SetShownByStrip(false);
			else if (ToolStripItem.IsOverflowPosition(item.Position))
			{
				item.SetShownByStrip(false);
				overflowItems.Add(item);
			}
			else
				barItems.Add(item);
		}
		// Items placed First come first in the bar.
		barItems = barItems.OrderBy(i => i.Position == ToolStripItemPosition.First ? 0 : 1).ToList();

		Dictionary<ToolStripItem, Size> sizes = barItems.ToDictionary(i => i, ItemSize);
		int W(ToolStripItem i) => sizes[i].Width + MarginOf(i).Horizontal;

		ControlToolStripButton more = MoreButtonNever ? null : EnsureMoreButton();
		Size moreSize = more != null ? more.GetPreferredSize(Size.Empty) : Size.Empty;
		int moreWidth = more != null ? moreSize.Width + itemsMargin.Horizontal : 0;

		// Items that do not fit move to the More drop-down, from the end of the left group.
		int total = barItems.Sum(W) + (overflowItems.Count > 0 || MoreButtonAlways ? moreWidth : 0);
		List<ToolStripItem> leftItems = barItems.Where(i => !ToolStripItem.IsRightPosition(i.Position)).ToList();
		List<ToolStripItem> rightItems = barItems.Where(i => ToolStripItem.IsRightPosition(i.Position)).ToList();
		if (total > area.Width && more != null && total - (overflowItems.Count > 0 || MoreButtonAlways ? moreWidth : 0) + moreWidth > area.Width)
		{
			if (overflowItems.Count == 0 && !MoreButtonAlways)
				total += moreWidth;
			List<ToolStripItem> moved = new List<ToolStripItem>();
			while (total > area.Width && (leftItems.Count > 0 || rightItems.Count > 0))
			{
				List<ToolStripItem> from = leftItems.Count > 0 ? leftItems : rightItems;
				ToolStripItem last = from[from.Count - 1];
				from.RemoveAt(from.Count - 1);
				total -= W(last);
				moved.Insert(0, last);
			}
			overflowItems.InsertRange(0, moved);
		}
		else if (more == null && total > area.Width)
		{
			// Without a More button the items that do not fit are not shown.
			while (total > area.Width && leftItems.Count > 0)
			{
				total -= W(leftItems[leftItems.Count - 1]);
				leftItems[leftItems.Count - 1].SetShownByStrip(false);
				leftItems.RemoveAt(leftItems.Count - 1);
			}
		}
		foreach (ToolStripItem item in overflowItems)
			item.SetShownByStrip(false);

		bool showMore = more != null && (MoreButtonAlways || overflowItems.Count > 0);
		if (more != null)
			more.Visible = showMore;

		int leftWidth = leftItems.Sum(W);
		int rightWidth = rightItems.Sum(W);
		bool moreOnLeft = moreButtonKind == MoreButtonVisibility.Left;
		int x = area.Left + (showMore && moreOnLeft ? moreWidth : 0);
		int free = area.Width - leftWidth - rightWidth - (showMore ? moreWidth : 0);
		if (itemsAlignment == ToolStripAlignment.Center)
			x += Math.Max(0, free / 2);
		else if (itemsAlignment == ToolStripAlignment.Right)
			x += Math.Max(0, free);

		foreach (ToolStripItem item in leftItems)
		{
			PlaceItem(item, sizes[item], x, area, verticalItemsAlignment);
			x += W(item);
		}
		int rightX = area.Right - rightWidth - (showMore && !moreOnLeft ? moreWidth : 0);
		foreach (ToolStripItem item in rightItems)
		{
			PlaceItem(item, sizes[item], rightX, area, verticalItemsAlignment);
			rightX += W(item);
		}
		if (showMore)
		{
			ToolStripVerticalAlignment moreAlignment = moreButtonAlignment switch
			{
				MoreButtonAlignment.Top => ToolStripVerticalAlignment.Top,
				MoreButtonAlignment.Bottom => ToolStripVerticalAlignment.Bottom,
				_ => ToolStripVerticalAlignment.Center,
			};
			PlaceItem(more, moreSize, moreOnLeft ? area.Left : area.Right - moreWidth, area, moreAlignment);
		}

		if (AutoSize)
		{
			Size preferred = GetPreferredSize(Size.Empty);
			if (AutoSizeMode == AutoSizeMode.GrowAndShrink ? preferred != Size : (preferred.Width > Width || preferred.Height > Height))
				Size = AutoSizeMode == AutoSizeMode.GrowAndShrink ? preferred : new Size(Math.Max(Width, preferred.Width), Math.Max(Height, preferred.Height));
		}
	}

	private void PlaceItem(ToolStripItem item, Size size, int x, Rectangle area, ToolStripVerticalAlignment alignment)
	{
		Padding itemsMargin = MarginOf(item);
		int height = item is ControlToolStripSeparator ? Math.Max(0, area.Height - itemsMargin.Vertical) : size.Height;
		int y = alignment switch
		{
			ToolStripVerticalAlignment.Top => area.Top + itemsMargin.Top,
			ToolStripVerticalAlignment.Bottom => area.Bottom - itemsMargin.Bottom - height,
			_ => area.Top + itemsMargin.Top + (area.Height - itemsMargin.Vertical - height) / 2,
		};
		item.Bounds = new Rectangle(x + itemsMargin.Left, y, size.Width, height);
		item.SetShownByStrip(true);
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		List<ToolStripItem> shown = items.Where(i => i.IsAvailable && !ToolStripItem.IsHiddenPosition(i.Position) && !ToolStripItem.IsOverflowPosition(i.Position)).ToList();
		int width = shown.Sum(i => ItemSize(i).Width + MarginOf(i).Horizontal);
		int height = shown.Count == 0 ? 0 : shown.Max(i => i is ControlToolStripSeparator ? 0 : ItemSize(i).Height) + itemsMargin.Vertical;
		if (!MoreButtonNever && (MoreButtonAlways || items.Any(i => i.IsAvailable && ToolStripItem.IsOverflowPosition(i.Position))))
		{
			Size more = EnsureMoreButton().GetPreferredSize(Size.Empty);
			width += more.Width + itemsMargin.Horizontal;
			height = Math.Max(height, more.Height + itemsMargin.Vertical);
		}
		return new Size(width + Padding.Horizontal, height + Padding.Vertical);
	}

	#endregion

	#region Context menu

	protected override void OnContextMenuStripChanged(EventArgs e)
	{
		base.OnContextMenuStripChanged(e);
		if (hookedContextMenu != null)
			hookedContextMenu.Opening -= ContextMenu_Opening;
		hookedContextMenu = ContextMenuStrip;
		if (hookedContextMenu != null)
			hookedContextMenu.Opening += ContextMenu_Opening;
	}

	private ToolStripItem pendingContextItem;
	private bool pendingContextItemSet;

	private void ContextMenu_Opening(object sender, CancelEventArgs e)
	{
		// Opened on an item through ShowContextMenu, or by the system over the strip.
		ToolStripItem item = pendingContextItemSet ? pendingContextItem : GetChildAtPoint(PointToClient(Cursor.Position)) as ToolStripItem;
		pendingContextItemSet = false;
		pendingContextItem = null;
		OnBeforeContextMenuOpen(new BeforeContextMenuOpenEventArgs(item == moreButton ? null : item));
	}

	protected virtual void OnBeforeContextMenuOpen(BeforeContextMenuOpenEventArgs e)
	{
		BeforeContextMenuOpen?.Invoke(this, e);
	}

	/// <summary>
	/// Opens the strip's context menu for the given item at a screen location.
	/// </summary>
	internal void ShowContextMenu(ToolStripItem item, Point screenLocation)
	{
		if (ContextMenuStrip == null)
			return;
		pendingContextItem = item;
		pendingContextItemSet = true;
		ContextMenuStrip.Show(screenLocation);
	}

	#endregion

	protected override void Dispose(bool disposing)
	{
		if (disposing && hookedContextMenu != null)
		{
			hookedContextMenu.Opening -= ContextMenu_Opening;
			hookedContextMenu = null;
		}
		base.Dispose(disposing);
	}

	private Padding? itemsWithoutTextPadding;
	private Padding? itemsWithoutTextMargin;

	/// <summary>The padding of the buttons that show only an image (null: their own).</summary>

	/// <summary>
	/// The padding given to the buttons that show no text (only their image) in place of
	/// <see cref="ItemsPadding"/>; null gives them ItemsPadding as well.
	/// </summary>
	[DefaultValue(null)]
	public Padding? ItemsWithoutTextPadding
	{
		get => itemsWithoutTextPadding;
		set
		{
			itemsWithoutTextPadding = value;
			foreach (ControlToolStripButton button in items.OfType<ControlToolStripButton>())
			{
				if (!button.ShowsText)
					button.Padding = value ?? itemsPadding;
			}
			PerformLayout();
		}
	}

	/// <summary>The margin around the buttons that show only an image (null: <see cref="ItemsMargin"/>).</summary>
	[DefaultValue(null)]
	public Padding? ItemsWithoutTextMargin
	{
		get => itemsWithoutTextMargin;
		set { itemsWithoutTextMargin = value; PerformLayout(); }
	}
}
