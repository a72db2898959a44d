using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application.Contact;

namespace MailClient.Storage.Application.IM;

/// <summary>
/// Tells that a chat partner's state (typing, paused, ...) changed in a channel (and thread).
/// </summary>
public class IMChatStateChangedEventArgs : EventArgs
{
	public IMChatStateChangedEventArgs(ContactItem? channel, ContactIM? channelIM, string? thread, ContactItem? contact, ChatStateType newChatState)
	{
		Channel = channel;
		ChannelIM = channelIM;
		Thread = thread;
		Contact = contact;
		NewChatState = newChatState;
	}

	public ContactItem? Channel { get; }

	public ContactIM? ChannelIM { get; }

	public string? Thread { get; }

	public ContactItem? Contact { get; }

	public ChatStateType NewChatState { get; }
}
