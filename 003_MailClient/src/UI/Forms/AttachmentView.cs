using System.IO;
using System.Linq;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// An attachment of a message seen by its position: the message and the index of the attachment
/// in it. The attachment itself is looked up when first needed (or set once it is known).
/// </summary>
public class AttachmentView : Attachment
{
	private Attachment attachment;

	public AttachmentView(IMail message, int index)
	{
		Message = message;
		Index = index;
	}

	public AttachmentView(Attachment attachment)
	{
		this.attachment = attachment;
	}

	/// <summary>The message the attachment belongs to, or null when the attachment was given.</summary>
	public IMail Message { get; }

	/// <summary>The position of the attachment among the message's attachments.</summary>
	public int Index { get; }

	/// <summary>The attachment, once looked up or set; null before.</summary>
	public Attachment Attachment
	{
		get => attachment;
		set => attachment = value;
	}

	private Attachment Resolve()
		=> attachment ??= Message?.Attachments.ElementAtOrDefault(Index)
			?? throw new InvalidOperationException("The message has no attachment at index " + Index + ".");

	public override string FileName => Resolve().FileName;

	public override string DisplayName => Resolve().DisplayName;

	public override string MimeType => Resolve().MimeType;

	public override long Size => Resolve().Size;

	public override Stream ContentStream => Resolve().ContentStream;
}
