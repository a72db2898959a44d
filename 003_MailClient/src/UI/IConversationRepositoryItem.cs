using MailClient.Mail;

namespace MailClient.UI;

/// <summary>
/// A conversation as a mail repository keeps it: its id and the people in it, those who wrote
/// messages and those who received them.
/// </summary>
public interface IConversationRepositoryItem
{
	string ConversationId { get; }

	IEnumerable<ConversationParticipant> Senders { get; }

	IEnumerable<ConversationParticipant> Recipients { get; }
}

/// <summary>Someone in a conversation: the address and how many of its messages they are in.</summary>
public class ConversationParticipant
{
	public ConversationParticipant(MailAddress address, int messageCount)
	{
		Address = address;
		MessageCount = messageCount;
	}

	public MailAddress Address { get; }

	public int MessageCount { get; }

	public override string ToString() => Address?.ToDisplayString() ?? string.Empty;
}
