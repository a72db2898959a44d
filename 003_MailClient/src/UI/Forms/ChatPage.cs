namespace MailClient.UI.Forms;

/// <summary>
/// One page of a longer list from a chat service (channel members, ...), with what is needed to
/// ask for the next page.
/// </summary>
public class ChatPage<T>
{
	public ChatPage(IReadOnlyList<T> items, object? nextPage = null)
	{
		Items = items;
		NextPage = nextPage;
	}

	public IReadOnlyList<T> Items { get; }

	/// <summary>What the service needs to return the next page, or null after the last one.</summary>
	public object? NextPage { get; }

	public bool HasMore => NextPage != null;
}
