/*
 * Presents a view of derived items as a view of their base type: counts, lookups and enumeration
 * read the wrapped view directly, each change notice from it is raised again with its item lists
 * copied and cast, and disposing the adapter also disposes the wrapped view.
 */
using System.Collections;
using MailClient.Collections;

namespace MailClient.Common.UI;

/// <summary>
/// A view of items seen as a view of a base type of theirs (tasks as to-do items...); it passes
/// the changes on and disposes the view with itself.
/// </summary>
public sealed class CollectionViewAdapter<TSource, TTarget> : ICollectionView<TTarget> where TSource : TTarget
{
	private readonly ICollectionView<TSource> source;

	private CollectionViewAdapter(ICollectionView<TSource> source)
	{
		this.source = source;
		source.CollectionChanged += Source_CollectionChanged;
	}

	public static ICollectionView<TTarget> Create(ICollectionView<TSource> source) => new CollectionViewAdapter<TSource, TTarget>(source);

	public event EventHandler<NotifyCollectionChangedEventArgs<TTarget>>? CollectionChanged;

	public int Count => source.Count;

	/// <summary>
	/// An item that is not a TSource cannot be in the wrapped view, so it counts as absent without
	/// asking the source.
	/// </summary>
	public bool Contains(TTarget item) => item is TSource sourceItem && source.Contains(sourceItem);

	public void Resort() => source.Resort();

	public IEnumerator<TTarget> GetEnumerator()
	{
		foreach (TSource item in source)
			yield return item;
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	public void Dispose()
	{
		source.CollectionChanged -= Source_CollectionChanged;
		source.Dispose();
	}

	private void Source_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<TSource> e)
	{
		// The action and both indexes pass through unchanged, and a null item list stays null.
		CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs<TTarget>(e.Action, Convert(e.NewItems), Convert(e.OldItems), e.NewStartingIndex, e.OldStartingIndex));
	}

	public TTarget this[int index] => source[index];

	public int IndexOf(TTarget item) => item is TSource sourceItem ? source.IndexOf(sourceItem) : -1;

	private static IReadOnlyList<TTarget>? Convert(IReadOnlyList<TSource>? items) => items?.Select(i => (TTarget)i).ToList();
}
