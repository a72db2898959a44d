namespace MailClient.Accounts;

/// <summary>Items that an account received, sent or changed.</summary>
public class ItemWithAccountEventArgs<T> : EventArgs
{
	public ItemWithAccountEventArgs(IAccount account, IReadOnlyList<T> items)
	{
		Account = account;
		Items = items;
	}

	/// <summary>One item, and the error of handling it (null: it was handled).</summary>
	public ItemWithAccountEventArgs(IAccount account, T item, Exception? error = null)
		: this(account, new[] { item })
	{
		Error = error;
	}

	public IAccount Account { get; }

	public IReadOnlyList<T> Items { get; }

	/// <summary>The (first) item.</summary>
	public T Item => Items[0];

	/// <summary>Why handling the item failed, or null.</summary>
	public Exception? Error { get; }
}
