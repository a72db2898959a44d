using System.Collections;

namespace MailClient.UI.Forms;

/// <summary>
/// A read-only view over a list of items, as handed out by look-ups that return several results
/// per key (for example the contacts found for each e-mail address). The view keeps the order of
/// the source and can be enumerated, indexed and counted.
/// </summary>
public class ListCollectionView<T> : IReadOnlyList<T>
{
	private readonly IList<T> items;

	public ListCollectionView()
		: this(new List<T>())
	{
	}

	/// <summary>A view over <paramref name="items"/> (the list itself, not a copy, when it is one).</summary>
	public ListCollectionView(IEnumerable<T> items)
	{
		this.items = items as IList<T> ?? (items ?? Enumerable.Empty<T>()).ToList();
	}

	public int Count => items.Count;

	/// <summary>Whether the view holds no item.</summary>
	public bool IsEmpty => items.Count == 0;

	public T this[int index] => items[index];

	public bool Contains(T item) => items.Contains(item);

	public int IndexOf(T item) => items.IndexOf(item);

	public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
