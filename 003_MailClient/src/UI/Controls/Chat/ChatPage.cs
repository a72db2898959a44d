using MailClient.IM;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// A page of chat messages loaded from the history of a channel.
/// </summary>
public class ChatPage
{
	/// <summary>
	/// A page without messages.
	/// </summary>
	public static ChatPage Empty => new ChatPage(Array.Empty<IIMMessage>());

	/// <summary>
	/// The page of a load that failed.
	/// </summary>
	public static ChatPage Failed => new ChatPage(Array.Empty<IIMMessage>(), false);

	public ChatPage(IEnumerable<IIMMessage> messages, bool succeeded = true)
	{
		Messages = messages?.ToList() ?? new List<IIMMessage>();
		Succeeded = succeeded;
	}

	public IReadOnlyList<IIMMessage> Messages { get; }

	/// <summary>
	/// False when the messages could not be loaded.
	/// </summary>
	public bool Succeeded { get; }
}
