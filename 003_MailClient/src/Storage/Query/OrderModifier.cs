namespace MailClient.Storage.Query;

/// <summary>
/// The order that a query returns its items in.
/// </summary>
public class OrderModifier
{
	public OrderModifier(params SortField[] fields)
	{
		Fields = fields;
	}

	public IReadOnlyList<SortField> Fields { get; }

	public IEnumerable<T> Apply<T>(IEnumerable<T> items) where T : notnull
	{
		var list = items.ToList();
		var keyed = list.Select((item, index) => (item, index)).ToList();
		keyed.Sort((a, b) => { int r = SortField.Compare(Fields, a.item, b.item); return r != 0 ? r : a.index.CompareTo(b.index); });
		return keyed.Select(k => k.item);
	}
}
