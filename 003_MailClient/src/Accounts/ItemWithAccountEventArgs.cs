namespace MailClient.Accounts;

/// <summary>Items that an account received, sent or changed.</summary>
public class ItemWithAccountEventArgs<T> : EventArgs
{
	public ItemWithAccountEventArgs(IAccount account, IReadOnlyList<T> items)
	{
		Account = account;
		Items = items;
	}

	public IAccount Account { get; }

	public IReadOnlyList<T> Items { get; }
}
