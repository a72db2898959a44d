using MailClient.Categories;

namespace MailClient.UI.Categories;

/// <summary>
/// A category as a menu offers it, with whether the items in question have it.
/// </summary>
public class UICategory
{
	public UICategory(CategoryItem category, UICheckState checkState)
	{
		Category = category;
		CheckState = checkState;
	}

	public CategoryItem Category { get; }

	public string CategoryName => Category.DisplayName;

	public UICheckState CheckState { get; set; }
}
