using MailClient.Categories;

namespace MailClient.UI.Categories;

/// <summary>
/// A category was picked in a menu: the category and the check state it goes to.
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
