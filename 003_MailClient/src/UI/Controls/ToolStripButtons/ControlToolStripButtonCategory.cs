using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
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
			(s, args) => CommonOperations.ToggleCategory(items, args.Category),
			(s, args) => CommonOperations.RemoveCategories(items, items.SelectMany(i => CommonOperations.GetCategories(i, true)).Distinct().ToList()),
			true));
		e.Cancel = DropDownItems.Count == 0;
	}
}
