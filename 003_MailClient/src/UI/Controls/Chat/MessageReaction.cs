namespace MailClient.UI.Controls.Chat;

/// <summary>A reaction (emoji) the user adds to or takes from a message.</summary>
public class MessageReaction
{
	public MessageReaction(string messageId, string name, string code)
	{
		MessageId = messageId;
		Name = name;
		Code = code;
	}

	/// <summary>The service's id of the message reacted to.</summary>
	public string MessageId { get; }

	/// <summary>The short name of the emoji (e.g. "thumbsup").</summary>
	public string Name { get; }

	/// <summary>The emoji itself.</summary>
	public string Code { get; }
}
