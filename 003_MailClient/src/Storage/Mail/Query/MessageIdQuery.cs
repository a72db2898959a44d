/*
 * Matches items whose MessageId, read from the item or its Data, has a text form found in the set,
 * compared ordinally without case.
 */
using MailClient.Storage.Query;
using MailClient.Mail;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails with one of some message ids.
/// </summary>
public class MessageIdQuery : QueryCondition
{
	public MessageIdQuery(MessageId messageId)
		: this(new[] { messageId })
	{
	}

	public MessageIdQuery(IEnumerable<MessageId> messageIds)
	{
		// Ids are stored as their ToString text, with a null text becoming an empty string.
		MessageIds = new HashSet<string>(messageIds.Select(m => m.ToString() ?? string.Empty), StringComparer.OrdinalIgnoreCase);
	}

	public ISet<string> MessageIds { get; }

	public override bool Matches(object item) => GetItemValue(item, "MessageId")?.ToString() is string id && MessageIds.Contains(id);
}
