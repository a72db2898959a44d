using MailClient.Categories;

namespace MailClient.UI.Categories;

/// <summary>
/// A category menu item was clicked: the category and the check state it goes to.
/// </summary>
public class CategoryMenuItemClickedEventArgs : EventArgs
{
	public CategoryMenuItemClickedEventArgs(CategoryItem category, UICheckState newCheckState)
	{
		Category = category;
		NewCheckState = newCheckState;
	}

	public CategoryItem Category { get; }

	public UICheckState NewCheckState { get; }
}
