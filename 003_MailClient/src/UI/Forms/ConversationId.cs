namespace MailClient.UI.Forms;

/// <summary>
/// The id of a conversation and how the conversation is bounded: across folders (Default) or
/// kept to the folder it is in (Folder), e.g. in the spam or trash folder. It stands for its id
/// where a text is expected.
/// </summary>
public sealed class ConversationId : IEquatable<ConversationId>
{
	public ConversationId(string id, ConversationKind kind)
	{
		Id = id ?? string.Empty;
		Kind = kind;
	}

	public string Id { get; }

	public ConversationKind Kind { get; }

	public static implicit operator string(ConversationId? conversationId) => conversationId?.Id!;

	public bool Equals(ConversationId? other) => other is not null && Id == other.Id;

	public override bool Equals(object? obj) => Equals(obj as ConversationId);

	public override int GetHashCode() => Id.GetHashCode();

	public override string ToString() => Id;
}
