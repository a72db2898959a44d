/*
 * Presents one MIME part as an Attachment, taking its name, size, type and content from the part.
 * The name comes from the disposition's filename, else from the content-type name, passed through
 * ToValidFileName. A whole message can also be wrapped: MailView serializes it, and the result is
 * stored in a message/rfc822 part.
 */
namespace MailClient.Mail;

/// <summary>An attachment held in a MIME part of the message.</summary>
public class MimePartAttachment : Attachment
{
	private readonly string? displayName;

	public MimePartAttachment(IMimePart mimePart)
		: this(mimePart, null)
	{
	}

	public MimePartAttachment(IMimePart mimePart, string? displayName)
	{
		MimePart = mimePart;
		this.displayName = displayName;
	}

	/// <summary>A whole message as a message/rfc822 part, named after its subject.</summary>
	public MimePartAttachment(IMail mail)
		: this(MessagePart(mail))
	{
	}

	public IMimePart MimePart { get; }

	public override string? RawFileName
		=> MimePart.ContentDisposition?.FileName ?? MimePart.ContentType.Name;

	public override string? FileName
	{
		get
		{
			string? name = ToValidFileName(RawFileName);
			// An embedded message with no name is still called "message.eml".
			if (string.IsNullOrEmpty(name) && MimePart.ContentType.MediaType == "message/rfc822")
				name = "message.eml";
			return name;
		}
	}

	/// <summary>
	/// An explicit display name wins, then the part's description, then the file name.
	/// </summary>
	public override string? DisplayName
		=> displayName ?? (string.IsNullOrEmpty(MimePart.ContentDescription) ? FileName : MimePart.ContentDescription);

	public override long Size
	{
		get
		{
			// The disposition's size parameter is used when it parses as a number. Otherwise the
			// content stream is opened to measure its length.
			if (MimePart.ContentDisposition?.Parameters.TryGetValue("size", out var size) == true && long.TryParse(size, out long bytes))
				return bytes;
			using var content = MimePart.ContentStream;
			return content.CanSeek ? content.Length : 0;
		}
	}

	public override Stream ContentStream => MimePart.ContentStream;

	public override string MimeType => MimePart.ContentType.MediaType;

	public override bool CanBeUploadedToCloud => true;

	private static IMimePart MessagePart(IMail mail)
	{
		// The composed part copies this stream into its own byte array, so the stream can be
		// disposed when the method returns.
		using var message = new MailView(mail).Stream;
		var part = new MailComposer.MimePart(message)
		{
			MediaType = "message/rfc822",
			ContentDisposition = new ContentDisposition("attachment"),
			ContentTransferEncoding = ContentTransferEncoding.EightBit,
		};
		string subject = mail.Envelope.Subject;
		// A subject "Report" gives "Report.eml", and a blank subject gives "message.eml".
		part.ContentDisposition.FileName = (string.IsNullOrWhiteSpace(subject) ? "message" : subject) + ".eml";
		return part;
	}
}
