namespace MailClient.Collections;

/// <summary>
/// A typed change notice of a collection: what happened, the items added (NewItems) and removed
/// (OldItems), and where. Lists not involved in the change are null.
/// </summary>
public class NotifyCollectionChangedEventArgs<T> : EventArgs
{
	/// <summary>A Reset: the collection changed as a whole.</summary>
	public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action)
		: this(action, null, null, -1, -1)
	{
	}

	/// <summary>One item added or removed.</summary>
	public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, T item)
		: this(action, item, -1)
	{
	}

	/// <summary>One item added at or removed from <paramref name="index"/>.</summary>
	public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, T item, int index)
		: this(action, new[] { item }, index)
	{
	}

	/// <summary>Several items added at or removed from <paramref name="startingIndex"/>.</summary>
	public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, IReadOnlyList<T> items, int startingIndex = -1)
		: this(action,
			action == NotifyCollectionChangedAction.Remove ? null : items,
			action == NotifyCollectionChangedAction.Remove ? items : null,
			action == NotifyCollectionChangedAction.Remove ? -1 : startingIndex,
			action == NotifyCollectionChangedAction.Remove ? startingIndex : -1)
	{
	}

	/// <summary>An item at <paramref name="index"/> replaced by another.</summary>
	public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, T newItem, T oldItem, int index)
		: this(action, new[] { newItem }, new[] { oldItem }, index, index)
	{
	}

	/// <summary>An item moved from <paramref name="oldIndex"/> to <paramref name="index"/>.</summary>
	public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, T item, int index, int oldIndex)
		: this(action, new[] { item }, new[] { item }, index, oldIndex)
	{
	}

	public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, IReadOnlyList<T>? newItems, IReadOnlyList<T>? oldItems, int newStartingIndex, int oldStartingIndex)
	{
		Action = action;
		NewItems = newItems;
		OldItems = oldItems;
		NewStartingIndex = newStartingIndex;
		OldStartingIndex = oldStartingIndex;
	}

	public NotifyCollectionChangedAction Action { get; }

	public IReadOnlyList<T>? NewItems { get; }

	public IReadOnlyList<T>? OldItems { get; }

	public int NewStartingIndex { get; }

	public int OldStartingIndex { get; }
}
