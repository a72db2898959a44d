namespace MailClient;

/// <summary>Items that were added, changed or removed.</summary>
public class ItemEventArgs<T> : EventArgs
{
	public ItemEventArgs(IEnumerable<T>? items)
	{
		Items = items?.ToList() ?? new List<T>();
	}

	public IReadOnlyList<T> Items { get; }
}
