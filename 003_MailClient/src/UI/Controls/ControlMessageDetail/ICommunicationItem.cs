namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// A message of a conversation shown in the message detail (a chat message): when it was sent,
/// whether it came in, and its text.
/// </summary>
public interface ICommunicationItem
{
	/// <summary>
	/// When the message was sent (UTC).
	/// </summary>
	DateTime Date { get; }

	bool IsIncoming { get; }

	/// <summary>
	/// The text of the message.
	/// </summary>
	string Summary { get; }
}
