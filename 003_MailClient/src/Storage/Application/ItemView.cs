/*
 * Keeps a list of the provider's items, filtered and then sorted by SortFields through
 * OrderModifier. The list is filled in the constructor. Each later ViewVersionIdChanged reloads it
 * on the dispatcher's thread, then raises the typed CollectionChanged and the non-generic one,
 * both as Reset. Every mutating IList member throws. Dispose unsubscribes and makes later version
 * events be ignored.
 */
using System.Collections;
using System.Collections.Specialized;
using MailClient.Common.UI;
using MailClient.Storage.Query;
using MailClient.Storage.Views;

namespace MailClient.Storage.Application;

/// <summary>
/// A sorted, live list of the items of a view provider. It reloads when the provider's version changes and
/// reports that through CollectionChanged; disposing it stops the updates.
/// </summary>
public class ItemView<T> : ICollectionView<T>, IReadOnlyList<T>, IList<T>, INotifyCollectionChanged, IDisposable where T : StoredItem
{
	readonly IViewProvider provider;
	/// <summary>
	/// Gets the provider's whole unordered sequence and returns the items to keep; it runs before
	/// sorting, so its output order does not matter.
	/// </summary>
	readonly Func<IEnumerable<T>, IEnumerable<T>>? filter;
	/// <summary>
	/// Reload and Resort replace this list rather than change it, so an enumerator taken earlier
	/// keeps walking the old list.
	/// </summary>
	List<T> items = new List<T>();
	bool disposed;

	public ItemView(IViewProvider provider, IUIDispatcher dispatcher, CancellationToken cancellationToken, SortField[]? sortFields, Func<IEnumerable<T>, IEnumerable<T>>? filter = null)
	{
		this.provider = provider;
		this.filter = filter;
		Dispatcher = dispatcher;
		SortFields = sortFields ?? Array.Empty<SortField>();
		// The token is checked only here: a cancelled token throws before the first load and
		// before the handler is attached.
		cancellationToken.ThrowIfCancellationRequested();
		Reload();
		// Attached after the first load, so a version change raised while that load runs is not
		// handled.
		provider.ViewVersionIdChanged += Provider_ViewVersionIdChanged;
	}

	public IUIDispatcher Dispatcher { get; }

	public IReadOnlyList<SortField> SortFields { get; }

	public IViewProvider ViewProvider => provider;

	public event EventHandler<MailClient.Collections.NotifyCollectionChangedEventArgs<T>>? CollectionChanged;

	event NotifyCollectionChangedEventHandler? INotifyCollectionChanged.CollectionChanged
	{
		// Non-generic subscribers are kept apart and only ever get a Reset, raised after the typed
		// event.
		add => resetHandlers += value;
		remove => resetHandlers -= value;
	}

	NotifyCollectionChangedEventHandler? resetHandlers;

	public int Count => items.Count;

	public T this[int index] => items[index];

	T IList<T>.this[int index]
	{
		get => items[index];
		set => throw new NotSupportedException("The view is read-only.");
	}

	bool ICollection<T>.IsReadOnly => true;

	public int IndexOf(T item) => items.IndexOf(item);

	public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

	void IList<T>.Insert(int index, T item) => throw new NotSupportedException("The view is read-only.");

	void IList<T>.RemoveAt(int index) => throw new NotSupportedException("The view is read-only.");

	void ICollection<T>.Add(T item) => throw new NotSupportedException("The view is read-only.");

	void ICollection<T>.Clear() => throw new NotSupportedException("The view is read-only.");

	bool ICollection<T>.Remove(T item) => throw new NotSupportedException("The view is read-only.");

	/// <summary>Reads the items again from the provider.</summary>
	public void Reload()
	{
		IEnumerable<T> source = provider.GetViewItems<T>();
		if (filter != null)
			source = filter(source);
		items = new OrderModifier(SortFields.ToArray()).Apply(source).ToList();
	}

	void Provider_ViewVersionIdChanged(object? sender, EventArgs e)
	{
		if (disposed)
			return;
		Action refresh = () =>
		{
			Reload();
			CollectionChanged?.Invoke(this, new MailClient.Collections.NotifyCollectionChangedEventArgs<T>(MailClient.Collections.NotifyCollectionChangedAction.Reset));
			resetHandlers?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		};
		// Runs the refresh at once when already on the dispatcher's thread, otherwise queues it
		// there, so handlers always run on that thread.
		if (Dispatcher.CheckAccess())
			refresh();
		else
			Dispatcher.Dispatch(refresh);
	}

	public bool Contains(T item) => items.Contains(item);

	/// <summary>Sorts the items again, after their sort keys changed.</summary>
	public void Resort() => items = new OrderModifier(SortFields.ToArray()).Apply(items).ToList();

	public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	public void Dispose()
	{
		disposed = true;
		provider.ViewVersionIdChanged -= Provider_ViewVersionIdChanged;
	}
}
