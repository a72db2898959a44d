using MailClient.Storage.Query;

namespace MailClient.Storage.Application.Conversation;

/// <summary>
/// Mails of some conversations, given by the ids of their conversation items.
/// </summary>
public class ConversationContainsItemsCondition : QueryCondition
{
	public List<ulong> Value { get; set; } = new List<ulong>();

	public override bool Matches(object item) => item is MailClient.Storage.Application.Mail.MailItem { ConversationId: { } id } && Value.Contains(ConversationItem.IdOf(id));
}
