using System.Text;

namespace MailClient.Mail;

/// <summary>A message read from its RFC 5322 form (an .eml file or stream), through MimeKit.</summary>
public class MailParser : IMail
{
	public MailParser(Stream stream)
	{
		var message = MimeKit.MimeMessage.Load(stream);
		Headers = new MailHeaderDictionary(message.Headers.Select(h => new KeyValuePair<string, string>(h.Field, RawValue(h))));
		Envelope = new MailEnvelope(Headers);
		MimeStructure = new MimeEntityPart(message.Body ?? new MimeKit.TextPart("plain"));
	}

	public MailParser(byte[] message)
		: this(new MemoryStream(message, false))
	{
	}

	public IMailEnvelope Envelope { get; }

	public MailHeaderDictionary Headers { get; }

	public IMimePart MimeStructure { get; }

	public IEnumerable<Attachment> Attachments => new MailView(this).Attachments;

	public Task<IReadOnlyList<Attachment>> LoadAttachmentsAsync(MailView view)
		=> Task.FromResult<IReadOnlyList<Attachment>>(view.Attachments.ToList());

	/// <summary>The value as it stands in the message, unfolded.</summary>
	private static string RawValue(MimeKit.Header header)
		=> Encoding.UTF8.GetString(header.RawValue).Replace("\r\n", string.Empty).Replace("\n", string.Empty).Trim();
}
