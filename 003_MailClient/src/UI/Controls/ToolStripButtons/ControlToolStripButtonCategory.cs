using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Storage.Application;
using MailClient.UI.Categories;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The Tag button: its drop-down lists the categories, checked as the items it works on have them;
/// picking one adds it to (or removes it from) the items.
/// </summary>
public class ControlToolStripButtonCategory : ControlToolStripButton
{
	private List<ICategorizableItem> items = new List<ICategorizableItem>();
	private ItemType itemType = ItemType.Mail;
	private IAccount? account;

	public ControlToolStripButtonCategory()
	{
		DropDownSplit = false;
		DropDownOpening += Button_DropDownOpening;
	}

	/// <summary>
	/// Sets the items the button works on (null: none), their kind and the account whose
	/// categories are offered besides the global ones.
	/// </summary>
	public void SetSource(IEnumerable<ICategorizableItem>? source, ItemType parentItemType, IAccount? categoryAccount)
	{
		items = source?.ToList() ?? new List<ICategorizableItem>();
		itemType = parentItemType;
		account = categoryAccount;
		Enabled = items.Count > 0;
	}

	private void Button_DropDownOpening(object? sender, CancelEventArgs e)
	{
		DropDownItems.Clear();
		IEnumerable<IAccount> accounts = account != null ? new[] { account } : Enumerable.Empty<IAccount>();
		var categories = CommonOperations.GetUICategories(itemType, items, accounts);
		DropDownItems.AddRange(CommonOperations.GetMenuItemsFromUICategories(categories, false, new System.Drawing.SizeF(DeviceDpi / 96f, DeviceDpi / 96f),
			(s, args) => onCategoryClicked(args),
			(s, args) => CommonOperations.RemoveCategories(items, items.SelectMany(i => CommonOperations.GetCategories(i, true)).Distinct().ToList()),
			true));
		e.Cancel = DropDownItems.Count == 0;
	}

	/// <summary>
	/// Raised when a category is picked to be added to or removed from the items; when the owner
	/// handles it, the owner applies the change instead of the button.
	/// </summary>
	public event EventHandler<CategoryChangedEventArgs>? CategoriesChanged;

	/// <summary>
	/// Sets the one item the button works on (null: none), its kind and the account whose
	/// categories are offered besides the global ones.
	/// </summary>
	public void SetSource(ICategorizableItem? source, ItemType parentItemType, MailClient.UI.Forms.ICategoryAccount? categoryAccount)
	{
		SetSource(source != null ? new[] { source } : null, parentItemType, categoryAccount as IAccount);
	}

	/// <summary>
	/// Adds <paramref name="category"/> to the items, or removes it when every item has it already
	/// (the category shortcut keys).
	/// </summary>
	public void ToggleCategory(CategoryItem category)
	{
		if (items.Count == 0)
			return;

		if (CategoriesChanged == null)
		{
			CommonOperations.ToggleCategory(items, category);
			return;
		}

		bool allHaveIt = items.All(i => CommonOperations.GetCategories(i, true).Contains(category));
		CategoriesChanged.Invoke(this, new CategoryChangedEventArgs(allHaveIt ? CategoryChangeType.Removed : CategoryChangeType.Added, category));
	}

	private void onCategoryClicked(CategoryMenuItemClickedEventArgs args)
	{
		if (CategoriesChanged == null)
		{
			CommonOperations.ToggleCategory(items, args.Category);
			return;
		}

		var change = args.NewCheckState == UICheckState.Checked ? CategoryChangeType.Added : CategoryChangeType.Removed;
		CategoriesChanged.Invoke(this, new CategoryChangedEventArgs(change, args.Category));
	}
}
