namespace MailClient.UI.Mail.Composing;

/// <summary>
/// How the original message is carried into a reply or forward.
/// </summary>
public enum ReplyForwardStyle
{
	Default,
	Quote,
	Format,
	Attachment,
	AttachAndDelete,
	/// <summary>Only the message text is taken over, without its attachments.</summary>
	OnlyMessage,
}
