namespace MailClient.Storage;

/// <summary>
/// The values an item of a sorted view is ordered by, the first sort field's value first.
/// </summary>
public sealed class SortKey
{
	public SortKey(params object[] keys)
	{
		Keys = keys ?? Array.Empty<object>();
	}

	/// <summary>The values by sort field, in the view's sort order.</summary>
	public object[] Keys { get; }
}
