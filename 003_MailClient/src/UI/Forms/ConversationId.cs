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
}
