namespace MailClient.Storage.Query;

/// <summary>
/// A field that views and queries order items by, with its direction.
/// The value is read from the item's property of that name (or from its data object), or by a given selector.
/// </summary>
public class SortField : IComparer<object>
{
	public enum SortOrder
	{
		ASC,
		DESC,
	}

	readonly Func<object, object?>? selector;

	public SortField(string name, SortOrder order = SortOrder.ASC)
		: this(name, null, order)
	{
	}

	public SortField(string name, Func<object, object?>? selector, SortOrder order = SortOrder.ASC)
	{
		Name = name;
		this.selector = selector;
		Order = order;
	}

	public string Name { get; }

	public SortOrder Order { get; }

	/// <summary>The fields sorted by (the field of the name).</summary>
	public string[] Fields => new[] { Name };

	/// <summary>The same field in the other direction.</summary>
	public SortField ReverseDirection() => new SortField(Name, selector, Order == SortOrder.ASC ? SortOrder.DESC : SortOrder.ASC);

	/// <summary>The value of this field on an item.</summary>
	public object? GetValue(object item)
	{
		if (selector != null)
			return selector(item);
		return QueryCondition.GetFieldValue(item, Name) ?? QueryCondition.GetFieldValue(QueryCondition.GetFieldValue(item, "DataObject"), Name);
	}

	/// <summary>Compares two values of this field in its direction.</summary>
	public int CompareValues(IComparable? a, IComparable? b)
	{
		int result = QueryCondition.CompareOrder(a, b);
		return Order == SortOrder.DESC ? -result : result;
	}

	public int Compare(object? x, object? y)
	{
		int result = QueryCondition.CompareOrder(x == null ? null : GetValue(x), y == null ? null : GetValue(y));
		return Order == SortOrder.DESC ? -result : result;
	}

	/// <summary>Compares two items by several fields in turn.</summary>
	public static int Compare(IEnumerable<SortField>? fields, object x, object y)
	{
		if (fields != null)
			foreach (var field in fields)
			{
				int result = field.Compare(x, y);
				if (result != 0)
					return result;
			}
		return 0;
	}

	public override string ToString() => Name + " " + Order;
}
