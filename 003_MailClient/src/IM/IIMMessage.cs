using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Contact;
using MailClient.UI.Controls.Chat;

namespace MailClient.IM;

/// <summary>A chat message.</summary>
public interface IIMMessage
{
	/// <summary>The service's id of the message.</summary>
	string UniqueId { get; }

	/// <summary>The text (HTML) of the message.</summary>
	string Message { get; }

	string Subject { get; }

	/// <summary>When the message was sent (UTC).</summary>
	DateTime Time { get; }

	IMFlags Flags { get; }

	MessageType MessageType { get; }

	/// <summary>The id of the user who wrote the message.</summary>
	string UserUIN { get; }

	/// <summary>The contact who wrote the message; null when not known.</summary>
	IContact? Sender { get; }

	/// <summary>The chat (channel or conversation) the message is in; null when not known.</summary>
	IContact? Channel { get; }

	/// <summary>The id of the thread the message replies in; empty for a message not in a thread.</summary>
	string Thread { get; }

	/// <summary>The replies to the message, when it starts a thread; null otherwise.</summary>
	ThreadInfo? ThreadInfo { get; }

	IReadOnlyList<ItemReaction> Reactions { get; }

	bool HasAttachments { get; }

	IReadOnlyList<IAttachment> Attachments { get; }
}
