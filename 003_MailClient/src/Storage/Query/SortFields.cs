namespace MailClient.Storage.Query;

/// <summary>
/// Sort fields computed from several item values, shared by the item kinds' sort classes.
/// </summary>
internal static class SortFields
{
	public static SortField Category(Func<string, string> localize) => new SortField("Categories", item =>
		(QueryCondition.GetFieldValue(item, "CategoryNames") as IEnumerable<string>)?.Select(localize).OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase).FirstOrDefault() ?? string.Empty);

	public static SortField Account(Func<string, string> accountName) => new SortField("Account", item =>
		accountName(QueryCondition.GetFieldValue(item, "AccountId")?.ToString() ?? string.Empty));

	/// <summary>Groups to-do items: overdue first, then due today, then later, then undated.</summary>
	public static SortField TodoGroup(string name) => new SortField(name, item =>
	{
		if (QueryCondition.GetFieldValue(item, "Due") is not DateTime due || due == DateTime.MinValue || due == DateTime.MaxValue)
			return 3;
		var today = DateTime.Today;
		return due.Date < today ? 0 : due.Date == today ? 1 : 2;
	});
}
