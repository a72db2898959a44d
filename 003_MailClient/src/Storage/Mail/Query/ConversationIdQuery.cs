using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails of some conversations.
/// </summary>
public class ConversationIdQuery : QueryCondition
{
	public ConversationIdQuery(params string?[] conversationIds)
	{
		ConversationIds = new HashSet<string>(conversationIds.OfType<string>());
	}

	public ISet<string> ConversationIds { get; }

	public override bool Matches(object item) => GetItemValue(item, "ConversationId") is string id && ConversationIds.Contains(id);
}
