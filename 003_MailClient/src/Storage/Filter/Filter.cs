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

	public FilterName Name { get; }

	public QueryCondition Query { get; }
}
