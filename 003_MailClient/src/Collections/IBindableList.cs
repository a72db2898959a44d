using System.ComponentModel;

namespace MailClient.Collections;

/// <summary>
/// A list that a grid or a combo box binds to: it tells of every change, both as a
/// <see cref="IBindingList"/> and through the typed <see cref="CollectionChanged"/> event.
/// </summary>
public interface IBindableList<T> : IList<T>, IReadOnlyList<T>, IBindingList
{
	new int Count { get; }

	new T this[int index] { get; set; }

	new void Clear();

	new void RemoveAt(int index);

	event EventHandler<NotifyCollectionChangedEventArgs<T>>? CollectionChanged;

	void AddRange(IEnumerable<T> items);
}
