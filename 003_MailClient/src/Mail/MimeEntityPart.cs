/*
 * Presents a MimeKit entity as an IMimePart. The content type and disposition are copied once, at
 * construction, by reparsing MimeKit's header text. The description, Content-ID and streams are
 * read from the entity on each access. Subparts are wrapped on first use and cached.
 */
namespace MailClient.Mail;

/// <summary>A part of a parsed message, read through MimeKit.</summary>
internal sealed class MimeEntityPart : IMimePart
{
	private readonly MimeKit.MimeEntity entity;

	internal MimeKit.MimeEntity Entity => entity;
	private IReadOnlyList<IMimePart>? subparts;

	public MimeEntityPart(MimeKit.MimeEntity entity)
	{
		this.entity = entity;
		// ToString yields the whole header line, so the "Content-Type:" name is cut off and only
		// the value is parsed.
		ContentType = new ContentType(entity.ContentType.ToString().Substring("Content-Type:".Length).Trim());
		ContentDisposition = entity.ContentDisposition != null
			? new ContentDisposition(entity.ContentDisposition.ToString().Substring("Content-Disposition:".Length).Trim())
			: null;
	}

	public ContentType ContentType { get; }

	public ContentDisposition? ContentDisposition { get; }

	public string? ContentDescription
	{
		get
		{
			string? value = entity.Headers[MimeKit.HeaderId.ContentDescription];
			return value == null ? null : MailHeaderDictionary.DecodeRfc2047Value(value);
		}
	}

	public string? ContentId => entity.ContentId;

	public Stream ContentStream
	{
		get
		{
			// Each access returns a new stream at position 0. An entity of another kind, or one
			// without content, gives an empty stream.
			var stream = new MemoryStream();
			switch (entity)
			{
				case MimeKit.MimePart part when part.Content != null:
					part.Content.DecodeTo(stream);
					break;
				case MimeKit.MessagePart messagePart when messagePart.Message != null:
					messagePart.Message.WriteTo(stream);
					break;
				case MimeKit.Multipart multipart:
					// Passing true writes only the multipart's content, without its own header.
					multipart.WriteTo(stream, true);
					break;
			}
			stream.Position = 0;
			return stream;
		}
	}

	public Stream HeaderStream
	{
		get
		{
			var stream = new MemoryStream();
			entity.Headers.WriteTo(stream);
			stream.Position = 0;
			return stream;
		}
	}

	/// <summary>
	/// The list is cached, so repeated reads return the same wrapper objects. MailView looks parts
	/// up by these instances in its paths dictionary.
	/// </summary>
	public IReadOnlyList<IMimePart> Subparts
		=> subparts ??= entity is MimeKit.Multipart multipart
			? multipart.Select(child => (IMimePart)new MimeEntityPart(child)).ToList()
			: Array.Empty<IMimePart>();
}
