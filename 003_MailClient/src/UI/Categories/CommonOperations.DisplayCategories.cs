using MailClient.Categories;
using MailClient.Storage.Application;

namespace MailClient.UI.Categories;

public static partial class CommonOperations
{
	/// <summary>
	/// The categories of the item that are shown, outside any particular view.
	/// </summary>
	public static IReadOnlyList<CategoryItem> GetDisplayCategories(this ICategorizableItem item) => GetDisplayCategories(item, null!);
}
