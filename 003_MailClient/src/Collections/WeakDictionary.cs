namespace MailClient.Collections;

/// <summary>
/// A cache that holds its values weakly: an entry whose value was collected counts as absent and
/// is dropped when next looked up.
/// </summary>
public class WeakDictionary<TKey, TValue> where TValue : class
{
	private readonly Dictionary<TKey, WeakReference<TValue>> entries = new();

	public TValue this[TKey key]
	{
		get => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException();
		set => entries[key] = new WeakReference<TValue>(value);
	}

	public bool TryGetValue(TKey key, out TValue value)
	{
		if (entries.TryGetValue(key, out var reference))
		{
			if (reference.TryGetTarget(out value))
				return true;
			entries.Remove(key);
		}
		value = null!;
		return false;
	}

	/// <summary>Stores the value unless the key holds one that is still alive.</summary>
	public bool TryAdd(TKey key, TValue value)
	{
		if (TryGetValue(key, out _))
			return false;
		entries[key] = new WeakReference<TValue>(value);
		return true;
	}

	public bool Remove(TKey key) => entries.Remove(key);

	public void Clear() => entries.Clear();
}
