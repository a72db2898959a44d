using MailClient.Collections;

namespace MailClient.Common.UI;

/// <summary>
/// A live, sorted view of stored items that reports its changes.
/// </summary>
public interface ICollectionView<T> : IReadOnlyCollection<T>, IDisposable
{
	event EventHandler<NotifyCollectionChangedEventArgs<T>> CollectionChanged;

	bool Contains(T item);

	/// <summary>
	/// Sorts the view again (after the sort keys of its items changed).
	/// </summary>
	void Resort();

	/// <summary>The item at <paramref name="index"/> in the view's order.</summary>
	T this[int index] { get; }

	/// <summary>The position of <paramref name="item"/> in the view, or -1.</summary>
	int IndexOf(T item);
}
