using MailClient.Contact;
using MailClient.IM;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Messages of a channel were loaded from the server's archive.
/// </summary>
public class IMChatArchiveLoadedEventArgs : EventArgs
{
	public IMChatArchiveLoadedEventArgs(ContactIM channel, IEnumerable<IIMMessage> messages)
	{
		Channel = channel;
		Messages = messages?.ToList() ?? new List<IIMMessage>();
	}

	public ContactIM Channel { get; }

	public IReadOnlyList<IIMMessage> Messages { get; }
}
