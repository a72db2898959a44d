/*
 * Matches items whose ConversationId, read from the item or its Data, is one of the listed ids,
 * whether stored as a string or as a ConversationId object.
 */
using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails of some conversations.
/// </summary>
public class ConversationIdQuery : QueryCondition
{
	public ConversationIdQuery(params string?[] conversationIds)
	{
		// Null ids are dropped here, including ConversationId entries that were null, so they
		// never match.
		ConversationIds = new HashSet<string>(conversationIds.OfType<string>());
	}

	public ConversationIdQuery(params MailClient.UI.Forms.ConversationId?[] conversationIds)
		: this(conversationIds.Select(c => c?.Id).ToArray())
	{
	}

	public ISet<string> ConversationIds { get; }

	public override bool Matches(object item) => GetItemValue(item, "ConversationId") switch
	{
		string id => ConversationIds.Contains(id),
		MailClient.UI.Forms.ConversationId conversationId => ConversationIds.Contains(conversationId.Id),
		_ => false,
	};
}
