namespace MailClient.Mail;

/// <summary>A message: its envelope, all header fields and its MIME structure.</summary>
public interface IMail
{
	IMailEnvelope Envelope { get; }

	MailHeaderDictionary Headers { get; }

	IMimePart MimeStructure { get; }

	/// <summary>The attachments of the message.</summary>
	IEnumerable<Attachment> Attachments { get; }

	/// <summary>The attachments of the message, as the given view of it finds them, read in the background.</summary>
	Task<IReadOnlyList<Attachment>> LoadAttachmentsAsync(MailView view);
}
