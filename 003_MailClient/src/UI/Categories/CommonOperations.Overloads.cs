using MailClient.Storage.Application;

namespace MailClient.UI.Categories;

public static partial class CommonOperations
{
	/// <summary>
	/// The names of the categories of the item as they are shown, without the view they are
	/// shown in.
	/// </summary>
	public static string GetCategoryDisplayNames(this ICategorizableItem item)
	{
		return GetCategoryDisplayNames(item, null!);
	}
}
