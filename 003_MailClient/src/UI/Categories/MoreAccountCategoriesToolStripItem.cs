using MailClient.Common.UI.Controls;

namespace MailClient.UI.Categories;

/// <summary>
/// A submenu that groups categories (those of an account, or the ones beyond the first few).
/// </summary>
public class MoreAccountCategoriesToolStripItem : ToolStripMenuItemEx
{
	public MoreAccountCategoriesToolStripItem(string text)
		: base(text)
	{
	}

	/// <summary>Set when it is the only such submenu; a search may then show its matches on the top level.</summary>
	public bool Single { get; set; }
}
