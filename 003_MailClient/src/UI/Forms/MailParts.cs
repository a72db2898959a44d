using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The MIME structure made from the editor's content for one message.
/// </summary>
public class MailParts
{
	public MailParts(MailComposer.MimePart mainMailPart)
	{
		this.mainMailPart = mainMailPart;
	}

	/// <summary>The root part of the message body (with its alternatives, inline parts and attachments).</summary>
	public readonly MailComposer.MimePart mainMailPart;
}
