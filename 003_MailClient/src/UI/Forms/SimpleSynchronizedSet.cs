/*
 * HashSet wrapper whose members each take the same private lock object, so several threads can
 * share one set. Each set operation that takes another sequence reads that sequence while the lock
 * is held. The comparer given at construction decides which items count as duplicates. IsReadOnly
 * is the only member that doesn't lock; it is the constant false.
 */
using System.Collections;

namespace MailClient.UI.Forms;

/// <summary>
/// A set guarded by one lock: every call takes it, and enumeration goes over a copy taken under it.
/// </summary>
public class SimpleSynchronizedSet<T> : ISynchronizedSet<T>
{
	private readonly HashSet<T> set;
	private readonly object sync = new object();

	public SimpleSynchronizedSet()
		: this(EqualityComparer<T>.Default)
	{
	}

	/// <summary>
	/// The comparer goes to the inner HashSet, so Add returns false for an item it calls equal to
	/// one already stored.
	/// </summary>
	public SimpleSynchronizedSet(IEqualityComparer<T> comparer)
	{
		set = new HashSet<T>(comparer);
	}

	public int Count { get { lock (sync) return set.Count; } }

	public bool IsReadOnly => false;

	public bool Add(T item) { lock (sync) return set.Add(item); }

	/// <summary>
	/// ICollection&lt;T&gt;.Add has no result, so this explicit version drops the bool that tells
	/// whether the item was new.
	/// </summary>
	void ICollection<T>.Add(T item) => Add(item);

	public void Clear() { lock (sync) set.Clear(); }

	public bool Contains(T item) { lock (sync) return set.Contains(item); }

	public void CopyTo(T[] array, int arrayIndex) { lock (sync) set.CopyTo(array, arrayIndex); }

	public bool Remove(T item) { lock (sync) return set.Remove(item); }

	public void ExceptWith(IEnumerable<T> other) { lock (sync) set.ExceptWith(other); }

	public void IntersectWith(IEnumerable<T> other) { lock (sync) set.IntersectWith(other); }

	public bool IsProperSubsetOf(IEnumerable<T> other) { lock (sync) return set.IsProperSubsetOf(other); }

	public bool IsProperSupersetOf(IEnumerable<T> other) { lock (sync) return set.IsProperSupersetOf(other); }

	public bool IsSubsetOf(IEnumerable<T> other) { lock (sync) return set.IsSubsetOf(other); }

	public bool IsSupersetOf(IEnumerable<T> other) { lock (sync) return set.IsSupersetOf(other); }

	public bool Overlaps(IEnumerable<T> other) { lock (sync) return set.Overlaps(other); }

	public bool SetEquals(IEnumerable<T> other) { lock (sync) return set.SetEquals(other); }

	public void SymmetricExceptWith(IEnumerable<T> other) { lock (sync) set.SymmetricExceptWith(other); }

	public void UnionWith(IEnumerable<T> other) { lock (sync) set.UnionWith(other); }

	public IEnumerator<T> GetEnumerator()
	{
		List<T> copy;
		// The copy is taken inside the lock, and the lock is released before the enumerator is
		// handed out.
		lock (sync)
			copy = set.ToList();
		// This enumerates the local list, so changes made to the set afterwards don't show up and
		// don't break the loop.
		return copy.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
