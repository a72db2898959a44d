using MailClient.Categories;

namespace MailClient.UI.Categories;

/// <summary>
/// Categories were picked to be added to or removed from the selected items.
/// </summary>
public class CategoryChangedEventArgs : EventArgs
{
	public CategoryChangedEventArgs(CategoryChangeType change, params CategoryItem[] categories)
	{
		Change = change;
		Categories = categories;
	}

	public CategoryChangeType Change { get; }

	public CategoryItem[] Categories { get; }
}
