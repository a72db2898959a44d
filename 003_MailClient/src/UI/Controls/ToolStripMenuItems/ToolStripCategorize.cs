using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Common.UI.Controls;
using MailClient.Storage.Application;
using MailClient.UI.Categories;

namespace MailClient.UI.Controls.ToolStripMenuItems;

/// <summary>
/// The Tag menu item of the item menus: its submenu lists the categories (checked as the items
/// have them); picking one toggles it on the items of the category group (the list or window the
/// menu belongs to).
/// </summary>
public class ToolStripCategorize : ToolStripMenuItemEx
{
	private ICategoryGroupEditable? categoryGroup;
	private bool showShortcuts;

	public ToolStripCategorize()
	{
		DropDownItems.Add(new ToolStripMenuItem());
		DropDownOpening += (s, e) => FillDropDown();
	}

	/// <summary>
	/// The kind of items categorized.
	/// </summary>
	[DefaultValue(ItemType.Mail)]
	public ItemType ParentItemType { get; set; } = ItemType.Mail;

	/// <summary>
	/// True when the category folders are shown in the folder tree the first time a category is
	/// used from this item.
	/// </summary>
	[DefaultValue(true)]
	public bool ShowCategoryTreeOnFirstUse { get; set; } = true;

	/// <summary>
	/// True when the item works on the active items (those of a context menu) instead of the
	/// selected ones.
	/// </summary>
	[DefaultValue(true)]
	public bool UseActiveItems { get; set; } = true;

	/// <summary>
	/// Sets the category group the item works on, the kind of its items and whether the category
	/// shortcuts are shown.
	/// </summary>
	public void SetCategoryGroup(ICategoryGroupEditable? group, ItemType itemType, bool showShortcuts = false)
	{
		categoryGroup = group;
		ParentItemType = itemType;
		this.showShortcuts = showShortcuts;
		RefreshState();
	}

	/// <summary>
	/// Enables the item when there are items to categorize.
	/// </summary>
	public void RefreshState()
	{
		Enabled = Items.Any();
	}

	private List<ICategorizableItem> Items
	{
		get
		{
			if (categoryGroup == null)
				return new List<ICategorizableItem>();
			return (UseActiveItems ? categoryGroup.ActiveCategoriesItems : categoryGroup.SelectedCategoriesItems)?.ToList() ?? new List<ICategorizableItem>();
		}
	}

	private void FillDropDown()
	{
		List<ICategorizableItem> items = Items;
		IEnumerable<IAccount> accounts = items.OfType<StoredItem>().Select(i => i.Account).OfType<IAccount>().Distinct().ToList();
		var categories = CommonOperations.GetUICategories(ParentItemType, items, accounts);
		float scale = (Owner?.DeviceDpi ?? 96) / 96f;
		DropDownItems.Clear();
		DropDownItems.AddRange(CommonOperations.GetMenuItemsFromUICategories(categories, false, new SizeF(scale, scale),
			(s, e) => Toggle(items, e.Category),
			(s, e) => Clear(items),
			showShortcuts));
	}

	private void Toggle(List<ICategorizableItem> items, CategoryItem category)
	{
		if (categoryGroup != null)
			categoryGroup.GroupToggleCategory(items, category);
		else
			CommonOperations.ToggleCategory(items, category);
		if (ShowCategoryTreeOnFirstUse)
			CommonOperations.ShowCategoryTreeNodeIfNeeded(category);
	}

	private void Clear(List<ICategorizableItem> items)
	{
		CategoryItem[] categories = items.SelectMany(i => CommonOperations.GetCategories(i, true)).Distinct().ToArray();
		if (categories.Length == 0)
			return;
		if (categoryGroup != null)
			categoryGroup.GroupUncategorize(items, categories);
		else
			CommonOperations.RemoveCategories(items, categories);
	}
}
