/*
 * Matches items whose CategoryNames, read from the item or its Data, is a string set holding the
 * name, by the set's own comparer.
 */
using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Items of a category.
/// </summary>
public class CategoryNameQuery : QueryCondition
{
	public CategoryNameQuery(string categoryName)
	{
		CategoryName = categoryName;
	}

	public string CategoryName { get; }

	public override bool Matches(object item) => GetItemValue(item, "CategoryNames") is ISet<string> names && names.Contains(CategoryName);
}
