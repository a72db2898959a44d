namespace MailClient.Accounts;

/// <summary>Items of which some properties changed, and the names of those properties.</summary>
public class ItemPropertyChangedEventArgs<T> : EventArgs
{
	/// <summary>Items changed as a whole: listeners read them all again.</summary>
	public ItemPropertyChangedEventArgs()
		: this(Array.Empty<T>(), Array.Empty<string>())
	{
	}

	public ItemPropertyChangedEventArgs(IReadOnlyList<T> items, IReadOnlyList<string> propertyNames)
	{
		Items = items;
		PropertyNames = propertyNames;
	}

	public IReadOnlyList<T> Items { get; }

	public IReadOnlyList<string> PropertyNames { get; }
}
