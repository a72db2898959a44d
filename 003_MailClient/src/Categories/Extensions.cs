/*
 * Converts between a category's integer shortcut and WinForms Keys values by plain casts in both
 * directions.
 */
using System.Windows.Forms;

namespace MailClient.Categories
{
    static class Extensions
    {
		public static Keys GetShortcut(this CategoryItem category)
		{
			return (Keys)category.Shortcut;
		}

		public static CategoryItem GetCategory(this CategoryManager manager, Keys shortcut)
		{
			return manager.GetCategory((int)shortcut);
		}
	}
}
