namespace MailClient.UI.Forms;

/// <summary>
/// The id of the conversation a message belongs to, with the kind of conversation.
/// </summary>
public class ConversationId
{
	public ConversationId(string? id, ConversationKind kind)
	{
		Id = id;
		Kind = kind;
	}

	public string? Id { get; }

	public ConversationKind Kind { get; }

	/// <summary>The conversation of a stored mail, whose id is kept as text: of the default kind.</summary>
	public static implicit operator ConversationId?(string? id) => id == null ? null : new ConversationId(id, ConversationKind.Default);

	/// <summary>The text the id is kept under on a stored mail.</summary>
	public static implicit operator string?(ConversationId? conversationId) => conversationId?.Id;
}
