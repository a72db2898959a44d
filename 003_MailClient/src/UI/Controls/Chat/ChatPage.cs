using MailClient.IM;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// A page of chat messages loaded from the history of a channel, with whether more pages follow
/// and whether the load failed (and why).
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
	public static ChatPage Failed => new ChatPage(Array.Empty<IIMMessage>(), hasError: true);

	public ChatPage(IEnumerable<IIMMessage> messages, bool hasMorePages = false, bool archiveLoading = false, bool hasError = false, string? localizedError = null)
	{
		Messages = messages?.ToList() ?? new List<IIMMessage>();
		HasMorePages = hasMorePages;
		ArchiveLoading = archiveLoading;
		HasError = hasError || !string.IsNullOrEmpty(localizedError);
		LocalizedError = localizedError;
	}

	public IReadOnlyList<IIMMessage> Messages { get; }

	/// <summary>
	/// Whether there are more (older or later) messages to load.
	/// </summary>
	public bool HasMorePages { get; }

	/// <summary>
	/// Whether the messages are still being loaded from the server's archive.
	/// </summary>
	public bool ArchiveLoading { get; }

	/// <summary>
	/// Whether the messages could not be loaded.
	/// </summary>
	public bool HasError { get; }

	/// <summary>
	/// The error to show to the user, or null.
	/// </summary>
	public string? LocalizedError { get; }
}
