using System.Collections;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Storage.Views;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// One sorted list made of several views (tasks, flagged mails, birthdays, events of the agenda):
/// when a view changes, the list is merged again and its change is told on the UI thread.
/// </summary>
public class AggregatedCollectionView<T> : ICollectionView<T>, IList where T : class
{
	private readonly MailClient.Storage.Views.IUIDispatcher dispatcher;
	private readonly Comparison<T> comparison;
	private readonly T newItemPrototype;
	private readonly bool ownsViews;
	private readonly List<ICollectionView<T>> views;
	private List<T> items = new List<T>();
	private bool disposed;

	/// <param name="dispatcher">Runs the change notifications on the UI thread.</param>
	/// <param name="comparison">The order of the items.</param>
	/// <param name="newItemPrototype">The kind of item the add row of the list creates.</param>
	/// <param name="ownsViews">Whether the views are disposed with this view.</param>
	/// <param name="views">The views merged.</param>
	public AggregatedCollectionView(MailClient.Storage.Views.IUIDispatcher dispatcher, Comparison<T> comparison, T newItemPrototype, bool ownsViews, IEnumerable<ICollectionView<T>> views)
	{
		this.dispatcher = dispatcher;
		this.comparison = comparison;
		this.newItemPrototype = newItemPrototype;
		this.ownsViews = ownsViews;
		this.views = views.ToList();
		foreach (ICollectionView<T> view in this.views)
			view.CollectionChanged += View_CollectionChanged;
		Merge();
	}

	public event EventHandler<NotifyCollectionChangedEventArgs<T>>? CollectionChanged;

	public int Count => items.Count;

	public T this[int index] => items[index];

	public bool Contains(T item) => items.Contains(item);

	public int IndexOf(T item) => items.IndexOf(item);

	/// <summary>
	/// Sorts the items again.
	/// </summary>
	public void Resort()
	{
		foreach (ICollectionView<T> view in views)
			view.Resort();
		Merge();
		OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Reset));
	}

	private void Merge()
	{
		var merged = new List<T>();
		foreach (ICollectionView<T> view in views)
			merged.AddRange(view.Where(i => i != null && !merged.Contains(i)));
		merged.Sort(comparison);
		items = merged;
	}

	private void View_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<T> e)
	{
		if (disposed)
			return;
		if (dispatcher.CheckAccess())
			Refresh();
		else
			dispatcher.Dispatch(new Action(Refresh));
	}

	private void Refresh()
	{
		if (disposed)
			return;
		Merge();
		OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Reset));
	}

	protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs<T> e)
	{
		CollectionChanged?.Invoke(this, e);
	}

	public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	public void Dispose()
	{
		if (disposed)
			return;
		disposed = true;
		foreach (ICollectionView<T> view in views)
		{
			view.CollectionChanged -= View_CollectionChanged;
			if (ownsViews)
				view.Dispose();
		}
		views.Clear();
		items = new List<T>();
	}

	#region IList (read-only, for the data grid)

	object? IList.this[int index]
	{
		get => items[index];
		set => throw new NotSupportedException();
	}

	bool IList.IsReadOnly => true;

	bool IList.IsFixedSize => false;

	int ICollection.Count => items.Count;

	object ICollection.SyncRoot => ((ICollection)items).SyncRoot;

	bool ICollection.IsSynchronized => false;

	int IList.Add(object? value) => throw new NotSupportedException();

	void IList.Clear() => throw new NotSupportedException();

	bool IList.Contains(object? value) => value is T item && items.Contains(item);

	int IList.IndexOf(object? value) => value is T item ? items.IndexOf(item) : -1;

	void IList.Insert(int index, object? value) => throw new NotSupportedException();

	void IList.Remove(object? value) => throw new NotSupportedException();

	void IList.RemoveAt(int index) => throw new NotSupportedException();

	void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);

	#endregion
}
