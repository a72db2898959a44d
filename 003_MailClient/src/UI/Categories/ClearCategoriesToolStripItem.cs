using MailClient.Common.UI.Controls;

namespace MailClient.UI.Categories;

/// <summary>
/// The menu item that removes every category from the items.
/// </summary>
public class ClearCategoriesToolStripItem : ToolStripMenuItemEx
{
	public ClearCategoriesToolStripItem(string text)
		: base(text)
	{
	}
}
