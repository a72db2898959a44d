using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.UI.Forms;

namespace MailClient.UI.Categories;

/// <summary>
/// Puts the category items into the drop-down of the "Mark" button (when the category button
/// itself is not on the toolbar) and reports the picked categories.
/// </summary>
public class MarkButtonCategoriesHelper
{
	private readonly MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton button;
	private readonly ToolStripItemCollection dropDownItems;

	private readonly Func<System.Drawing.SizeF> getScale;

	private readonly List<ToolStripItem> addedItems = new();

	/// <summary>The "Mark" button of a tool strip of the application.</summary>
	public MarkButtonCategoriesHelper(MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton button)
	{
		dropDownItems = button.DropDownItems;
		getScale = () => button.Owner is Control parent ? parent.GetScaleFactor() : new System.Drawing.SizeF(1, 1);
	}

	/// <summary>Raised when a category is picked to be added or removed.</summary>
	public event EventHandler<CategoryChangedEventArgs>? CategoryChanged;

	/// <summary>
	/// Adds the categories for <paramref name="items"/> at the end of the drop-down, after a
	/// separator.
	/// </summary>
	public void RefreshMenu(ItemType itemType, IEnumerable<ICategorizableItem> items, ICategoryAccount? account)
	{
		RemoveCategories();

		var accounts = account is IAccount a ? new[] { a } : Array.Empty<IAccount>();
		var categories = CommonOperations.GetUICategories(itemType, items ?? Enumerable.Empty<ICategorizableItem>(), accounts);
		var scale = getScale();
		var menuItems = CommonOperations.GetMenuItemsFromUICategories(categories, false, scale, OnCategoryClicked, null);
		if (menuItems.Length == 0)
			return;

		var separator = new ToolStripSeparator();
		addedItems.Add(separator);
		addedItems.AddRange(menuItems);
		dropDownItems.AddRange(addedItems.ToArray());
	}

	/// <summary>
	/// Removes the category items added by <see cref="RefreshMenu"/>.
	/// </summary>
	public void RemoveCategories()
	{
		foreach (var item in addedItems)
		{
			dropDownItems.Remove(item);
			item.Dispose();
		}
		addedItems.Clear();
	}

	private void OnCategoryClicked(object? sender, CategoryMenuItemClickedEventArgs e)
	{
		var change = e.NewCheckState == UICheckState.Checked ? CategoryChangeType.Added : CategoryChangeType.Removed;
		CategoryChanged?.Invoke(this, new CategoryChangedEventArgs(change, e.Category));
	}
}
