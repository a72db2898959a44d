using MailClient.Categories;

namespace MailClient.UI.Categories;

/// <summary>
/// The order of categories in menus: by shown name as the user's language sorts it, ignoring
/// case; categories of the same name by their stored name.
/// </summary>
public class CategoryComparer : IComparer<CategoryItem>
{
	public static CategoryComparer Instance { get; } = new CategoryComparer();

	public int Compare(CategoryItem? x, CategoryItem? y)
	{
		if (ReferenceEquals(x, y))
			return 0;
		if (x == null)
			return -1;
		if (y == null)
			return 1;
		int result = string.Compare(x.DisplayName, y.DisplayName, StringComparison.CurrentCultureIgnoreCase);
		return result != 0 ? result : string.CompareOrdinal(x.Name, y.Name);
	}
}
