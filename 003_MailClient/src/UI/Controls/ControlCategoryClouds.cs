using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using MailClient.Storage.Application;

namespace MailClient.UI.Controls;

/// <summary>
/// Shows the categories (tags) of one categorizable item as coloured chips. The chips can be
/// removed with Delete or the context menu unless the control is read-only; with AllowHide the
/// context menu also offers to hide the whole tag bar (HideNeeded).
/// </summary>
public class ControlCategoryClouds : ControlCategoryCloudsNonGenericParent
{
	/// <summary>
	/// One chip: the category name and the colour it is drawn with.
	/// </summary>
	public class CategoryCloud
	{
		public CategoryCloud(string name, Color color)
		{
			Name = name;
			Color = color;
		}

		public string Name { get; }

		public Color Color { get; }

		public override string ToString() => Name;
	}

	private static readonly Color[] palette =
	{
		Color.FromArgb(0xE5, 0x39, 0x35), Color.FromArgb(0xFB, 0x8C, 0x00), Color.FromArgb(0xFD, 0xD8, 0x35),
		Color.FromArgb(0x43, 0xA0, 0x47), Color.FromArgb(0x1E, 0x88, 0xE5), Color.FromArgb(0x8E, 0x24, 0xAA),
		Color.FromArgb(0x6D, 0x4C, 0x41), Color.FromArgb(0x54, 0x6E, 0x7A), Color.FromArgb(0x00, 0x89, 0x7B),
		Color.FromArgb(0xD8, 0x1B, 0x60),
	};

	private ICategorizableItem? categorizableItem;
	private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
	private readonly ToolStripMenuItem menuItemRemove;
	private readonly ToolStripMenuItem menuItemHide;
	private bool reloading;

	public ControlCategoryClouds()
	{
		menuItemRemove = new ToolStripMenuItem("Remove", null, (s, e) => RemoveSelectedCategories());
		menuItemHide = new ToolStripMenuItem("Hide", null, (s, e) => HideNeeded?.Invoke(this, EventArgs.Empty));
		contextMenu.Items.AddRange(new ToolStripItem[] { menuItemRemove, menuItemHide });
		contextMenu.Opening += contextMenu_Opening;
	}

	/// <summary>
	/// Whether the context menu offers to hide the tag bar; choosing it raises HideNeeded.
	/// </summary>
	[DefaultValue(false)]
	public bool AllowHide { get; set; }

	/// <summary>
	/// The user asked to hide the tag bar.
	/// </summary>
	public event EventHandler? HideNeeded;

	/// <summary>
	/// The kind of items shown (mail, contact, event...).
	/// </summary>
	[DefaultValue(ItemType.Mail)]
	public ItemType ItemType { get; set; } = ItemType.Mail;

	/// <summary>
	/// Owner of the message boxes shown by the control.
	/// </summary>
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IWin32Window? DialogOwner { get; set; }

	/// <summary>
	/// The item whose categories are shown; setting it reloads the chips.
	/// </summary>
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ICategorizableItem? CategorizableItem
	{
		get => categorizableItem;
		set
		{
			categorizableItem = value;
			Reload();
		}
	}

	/// <summary>
	/// Rebuilds the chips from the categories of CategorizableItem.
	/// </summary>
	public void Reload()
	{
		reloading = true;
		try
		{
			ClearItems();
			if (categorizableItem != null)
			{
				AddItemsRange(categorizableItem.CategoryNames
					.Where(n => !string.IsNullOrEmpty(n))
					.OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase)
					.Select(n => new CategoryCloud(n, GetCategoryColor(n))));
			}
		}
		finally
		{
			reloading = false;
		}
		PerformLayout();
		Invalidate();
	}

	/// <summary>
	/// A stable colour for a category name.
	/// </summary>
	protected virtual Color GetCategoryColor(string name)
	{
		int hash = 0;
		foreach (char c in name.ToLowerInvariant())
			hash = unchecked(hash * 31 + c);
		return palette[(hash & int.MaxValue) % palette.Length];
	}

	/// <summary>
	/// Removed chips take their category off the item.
	/// </summary>
	protected override void ItemsRemoved(List<CategoryCloud> removedItems)
	{
		base.ItemsRemoved(removedItems);
		if (reloading || categorizableItem == null || ReadOnly)
			return;
		foreach (var cloud in removedItems)
			categorizableItem.CategoryNames.Remove(cloud.Name);
	}

	private void RemoveSelectedCategories()
	{
		if (ReadOnly || NoInteraction)
			return;
		removeSelectedItems();
	}

	private void contextMenu_Opening(object? sender, CancelEventArgs e)
	{
		menuItemRemove.Visible = !ReadOnly && SelectedItems.Any();
		menuItemHide.Visible = AllowHide;
		e.Cancel = !menuItemRemove.Visible && !menuItemHide.Visible;
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		if (e.Button == MouseButtons.Right && !NoInteraction)
			contextMenu.Show(this, e.Location);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Delete && !ReadOnly && !NoInteraction)
		{
			RemoveSelectedCategories();
			e.Handled = true;
			return;
		}
		base.OnKeyDown(e);
	}

	protected override int GetItemWidth(CategoryCloud item)
	{
		return TextRenderer.MeasureText(item.Name, Font).Width + 2 * cloudTextPadding + RowHeight / 2;
	}

	protected override void DrawItem(CategoryCloud item, Graphics gr, Rectangle itemBounds)
	{
		bool selected = selectedItemsWithBounds.Any(i => i.Item == item);
		var oldMode = gr.SmoothingMode;
		gr.SmoothingMode = SmoothingMode.AntiAlias;
		int radius = Math.Max(2, itemBounds.Height / 2);
		using (var path = new GraphicsPath())
		{
			path.AddArc(itemBounds.Left, itemBounds.Top, radius, itemBounds.Height - 1, 90, 180);
			path.AddArc(itemBounds.Right - radius - 1, itemBounds.Top, radius, itemBounds.Height - 1, 270, 180);
			path.CloseFigure();
			using (var brush = new SolidBrush(Color.FromArgb(selected ? 255 : 60, item.Color)))
				gr.FillPath(brush, path);
			using (var pen = new Pen(item.Color))
				gr.DrawPath(pen, path);
		}
		gr.SmoothingMode = oldMode;
		var textColor = selected ? (item.Color.GetBrightness() > 0.6f ? Color.Black : Color.White) : ForeColor;
		TextRenderer.DrawText(gr, item.Name, Font, itemBounds, textColor,
			TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			contextMenu.Dispose();
		base.Dispose(disposing);
	}
}
