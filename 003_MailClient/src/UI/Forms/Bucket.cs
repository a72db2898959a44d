using System.Collections;

namespace MailClient.UI.Forms;

/// <summary>
/// A small fixed set of items handed on as one collection (e.g. a single item to an operation
/// that works on a selection).
/// </summary>
public class Bucket<T> : IReadOnlyList<T>
{
	private readonly T[] items;

	public Bucket(params T[] items)
	{
		this.items = items ?? Array.Empty<T>();
	}

	public int Count => items.Length;

	public T this[int index] => items[index];

	public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
}
