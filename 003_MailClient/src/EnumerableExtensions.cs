namespace MailClient;

public static class EnumerableExtensions
{
	public static bool IsEmpty<T>(this ICollection<T> collection) => collection.Count == 0;

	/// <summary>The item as a sequence of one.</summary>
	public static IEnumerable<T> Yield<T>(this T item)
	{
		yield return item;
	}

	/// <summary>The item as a sequence of one; an empty sequence for null.</summary>
	public static IEnumerable<T> YieldNotNull<T>(this T? item) where T : class
	{
		if (item != null)
			yield return item;
	}

	/// <summary>The items that are not null.</summary>
	public static IEnumerable<T> FilterNulls<T>(this IEnumerable<T?> items) where T : class
		=> items.Where(i => i != null)!;

	/// <summary>Each item with its position, counted from 0.</summary>
	public static IEnumerable<(T Item, int Index)> WithIndex<T>(this IEnumerable<T> items)
		=> items.Select((item, index) => (item, index));
}
