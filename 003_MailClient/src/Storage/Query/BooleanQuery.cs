namespace MailClient.Storage.Query;

/// <summary>
/// All (AND) or any (OR) of several conditions.
/// </summary>
public class BooleanQuery : QueryCondition
{
	BooleanQuery(bool all, QueryCondition[] conditions)
	{
		MatchesAll = all;
		Conditions = conditions.Where(c => c != null).ToArray();
	}

	public bool MatchesAll { get; }

	public IReadOnlyList<QueryCondition> Conditions { get; }

	public static BooleanQuery MatchAll(params QueryCondition[] conditions) => new BooleanQuery(true, conditions);

	public static BooleanQuery MatchAny(params QueryCondition[] conditions) => new BooleanQuery(false, conditions);

	public override bool Matches(object item) => MatchesAll ? Conditions.All(c => c.Matches(item)) : Conditions.Any(c => c.Matches(item));

	/// <summary>The values that the conditions of type TQuery inside this query carry.</summary>
	public IEnumerable<TValue> GetValueFromSearchCondition<TQuery, TValue>(Func<TQuery, TValue> selector) where TQuery : QueryCondition
		=> Find<TQuery>().Select(selector).ToList();

	/// <summary>The conditions of type TQuery inside this query, or null when there are none.</summary>
	public IEnumerable<TQuery>? GetValueFromSearchConditionQuery<TQuery>() where TQuery : QueryCondition
	{
		var found = Find<TQuery>().ToList();
		return found.Count > 0 ? found : null;
	}
}
