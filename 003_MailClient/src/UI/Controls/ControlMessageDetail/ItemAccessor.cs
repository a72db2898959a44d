namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Access to a stored item found by its id, for as long as the accessor is not disposed: the
/// item as the application knows it and its stored record.
/// </summary>
public sealed class ItemAccessor<T1, T2> : IDisposable where T1 : class, T2
{
	private T1? item;

	public ItemAccessor(T1? item)
	{
		this.item = item;
	}

	/// <summary>The item and its record (the same object).</summary>
	public (T1 MailItem, T2 RepositoryItem) ItemSet => (item!, item!);

	/// <summary>This accessor when an item was found, else null.</summary>
	public ItemAccessor<T1, T2>? GetApplicationItemIfSet() => item != null ? this : null;

	public void Dispose() => item = null;
}
