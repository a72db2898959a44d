using MailClient.Storage.Query;

namespace MailClient.Storage.Filter;

/// <summary>
/// A filter that the user applies to a list: its name and its query.
/// </summary>
public class Filter
{
	public Filter(FilterName name, QueryCondition query)
	{
		Name = name;
		Query = query;
	}

	/// <summary>
	/// A filter of the query, shown to the user by the text (e.g. the text of its menu item).
	/// </summary>
	public Filter(QueryCondition query, string text)
	{
		Query = query;
		Text = text;
	}

	public FilterName Name { get; }

	/// <summary>
	/// What the filter is shown as, or null.
	/// </summary>
	public string? Text { get; }

	public QueryCondition Query { get; }
}
