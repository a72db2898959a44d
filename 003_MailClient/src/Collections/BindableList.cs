using System.ComponentModel;

namespace MailClient.Collections;

/// <summary>
/// A list to bind grids and combo boxes to: a <see cref="BindingList{T}"/> over its own copy of the
/// items, which also raises the typed <see cref="CollectionChanged"/> for every change and can add
/// many items or sort with one notice.
/// </summary>
public class BindableList<T> : BindingList<T>, IBindableList<T>
{
	public BindableList()
		: base(new List<T>())
	{
	}

	public BindableList(IEnumerable<T> items)
		: base(new List<T>(items ?? Enumerable.Empty<T>()))
	{
	}

	public event EventHandler<NotifyCollectionChangedEventArgs<T>>? CollectionChanged;

	/// <summary>Adds all items, then tells of them once as one Add.</summary>
	public void AddRange(IEnumerable<T> items)
	{
		var added = items.ToList();
		if (added.Count == 0)
			return;
		int startingIndex = Count;
		bool raise = RaiseListChangedEvents;
		RaiseListChangedEvents = false;
		try
		{
			foreach (var item in added)
				Items.Add(item);
		}
		finally
		{
			RaiseListChangedEvents = raise;
		}
		ResetBindings();
		OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Add, added, startingIndex));
	}

	public void Sort() => Sort(Comparer<T>.Default);

	public void Sort(Comparison<T> comparison) => Sort(Comparer<T>.Create(comparison));

	/// <summary>Sorts in place and tells of it as a Reset.</summary>
	public void Sort(IComparer<T> comparer)
	{
		var sorted = Items.OrderBy(item => item, comparer).ToList();
		for (int i = 0; i < sorted.Count; i++)
			Items[i] = sorted[i];
		ResetBindings();
		OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Reset));
	}

	protected override void ClearItems()
	{
		var old = Items.ToList();
		base.ClearItems();
		if (old.Count != 0)
			OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Reset, null, old, -1, 0));
	}

	protected override void InsertItem(int index, T item)
	{
		base.InsertItem(index, item);
		OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Add, item, index));
	}

	protected override void RemoveItem(int index)
	{
		T item = this[index];
		base.RemoveItem(index);
		OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Remove, item, index));
	}

	protected override void SetItem(int index, T item)
	{
		T old = this[index];
		base.SetItem(index, item);
		OnCollectionChanged(new NotifyCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Replace, item, old, index));
	}

	protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs<T> e)
	{
		CollectionChanged?.Invoke(this, e);
	}
}
