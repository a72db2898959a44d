using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.UI;

namespace MailClient.Storage;

/// <summary>
/// A conversation gathered from the stored mails that carry its id: who wrote them and who received
/// them, each with the number of its mails they are in.
/// </summary>
public class MailConversation : IConversationRepositoryItem
{
	public MailConversation(string conversationId, IReadOnlyCollection<MailItem> mails)
	{
		ConversationId = conversationId;
		Senders = Participants(mails, m => new[] { m.Envelope.From });
		Recipients = Participants(mails, m => (m.Envelope.To ?? Enumerable.Empty<MailAddress>()).Concat(m.Envelope.CC ?? Enumerable.Empty<MailAddress>()));
	}

	public string ConversationId { get; }

	public IEnumerable<ConversationParticipant> Senders { get; }

	public IEnumerable<ConversationParticipant> Recipients { get; }

	private static List<ConversationParticipant> Participants(IEnumerable<MailItem> mails, Func<MailItem, IEnumerable<MailAddress?>> addresses)
	{
		return mails
			.SelectMany(m => addresses(m).Where(a => a != null && !string.IsNullOrEmpty(a.Address)).Select(a => a!).GroupBy(a => a.Address, StringComparer.OrdinalIgnoreCase).Select(g => g.First()))
			.GroupBy(a => a.Address, StringComparer.OrdinalIgnoreCase)
			.Select(g => new ConversationParticipant(g.First(), g.Count()))
			.ToList();
	}
}
