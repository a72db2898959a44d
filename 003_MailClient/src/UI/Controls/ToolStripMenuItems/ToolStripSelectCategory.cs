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
/// A menu item whose submenu lets the user pick categories by name (e.g. the Tag filter of a list,
/// or the categories of an item being edited): SelectedCategoryNames holds the picked names,
/// CategoryNamesChanged tells when they changed. The item is checked while names are picked.
/// </summary>
public class ToolStripSelectCategory : ToolStripMenuItemEx
{
	private List<string> selectedCategoryNames = new List<string>();

	public ToolStripSelectCategory()
	{
		DropDownItems.Add(new ToolStripMenuItem());
		DropDownOpening += (s, e) => RefreshSubmenu();
	}

	/// <summary>
	/// The accounts whose categories are offered besides the global ones (null: global only).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IEnumerable<IAccount>? Accounts { get; set; }

	[DefaultValue(ItemType.Mail)]
	public ItemType ParentItemType { get; set; } = ItemType.Mail;

	/// <summary>
	/// True when the category folders are shown in the folder tree the first time a category is
	/// picked here.
	/// </summary>
	[DefaultValue(true)]
	public bool ShowCategoryTreeOnFirstUse { get; set; } = true;

	/// <summary>
	/// The picked category names; setting them updates the check marks.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ICollection<string> SelectedCategoryNames
	{
		get => selectedCategoryNames;
		set
		{
			selectedCategoryNames = value?.ToList() ?? new List<string>();
			Checked = selectedCategoryNames.Count > 0;
		}
	}

	/// <summary>
	/// Raised when the user picked or unpicked a category.
	/// </summary>
	public event EventHandler? CategoryNamesChanged;

	/// <summary>
	/// Rebuilds the submenu from the categories and the picked names.
	/// </summary>
	public void RefreshSubmenu()
	{
		var categories = CommonOperations.GetUICategories(ParentItemType, selectedCategoryNames, Accounts ?? Enumerable.Empty<IAccount>());
		float scale = (Owner?.DeviceDpi ?? 96) / 96f;
		DropDownItems.Clear();
		DropDownItems.AddRange(CommonOperations.GetMenuItemsFromUICategories(categories, false, new SizeF(scale, scale),
			(s, e) => Toggle(e.Category),
			(s, e) => SetNames(new List<string>()),
			false));
	}

	private void Toggle(CategoryItem category)
	{
		var names = new List<string>(selectedCategoryNames);
		bool removed = names.Remove(category.Name);
		if (!removed)
		{
			names.Add(category.Name);
			if (ShowCategoryTreeOnFirstUse)
				CommonOperations.ShowCategoryTreeNodeIfNeeded(category);
		}
		SetNames(names);
		CategoriesChanged?.Invoke(this, new CategoryChangedEventArgs(removed ? CategoryChangeType.Removed : CategoryChangeType.Added, category));
	}

	/// <summary>
	/// Raised when the user picked or unpicked a category, with the category.
	/// </summary>
	public event EventHandler<CategoryChangedEventArgs>? CategoriesChanged;

	private void SetNames(List<string> names)
	{
		SelectedCategoryNames = names;
		CategoryNamesChanged?.Invoke(this, EventArgs.Empty);
	}
}
