namespace MailClient.Mail;

/// <summary>A message being put together: an envelope and a MIME structure built from <see cref="MimePart"/>s.</summary>
public class MailComposer : IMail
{
	public MailComposer(IMailEnvelope envelope, MimePart mimeStructure)
		: this(envelope, new MailHeaderDictionary(), mimeStructure)
	{
	}

	/// <summary>A message with extra header fields; the envelope's fields override theirs.</summary>
	public MailComposer(IMailEnvelope envelope, MailHeaderDictionary headers, IMimePart mimeStructure)
	{
		Envelope = envelope;
		MimeStructure = mimeStructure;
		Headers = new MailHeaderDictionary(headers ?? new MailHeaderDictionary());
		MailEnvelope.WriteHeaders(envelope, Headers);
		Headers["MIME-Version"] = "1.0";
	}

	public IMailEnvelope Envelope { get; }

	public MailHeaderDictionary Headers { get; }

	public IMimePart MimeStructure { get; }

	public IEnumerable<Attachment> Attachments => new MailView(this).Attachments;

	public Task<IReadOnlyList<Attachment>> LoadAttachmentsAsync(MailView view)
		=> Task.FromResult<IReadOnlyList<Attachment>>(view.Attachments.ToList());

	/// <summary>A part to compose: a leaf holding its content, or (with a multipart media type) a container of <see cref="Subparts"/>.</summary>
	public class MimePart : IMimePart
	{
		private readonly byte[] content;

		public MimePart(Stream content)
		{
			if (content == null || content == Stream.Null)
			{
				this.content = Array.Empty<byte>();
			}
			else
			{
				using var buffer = new MemoryStream();
				if (content.CanSeek)
					content.Position = 0;
				content.CopyTo(buffer);
				this.content = buffer.ToArray();
			}
		}

		public MimePart(byte[] content)
		{
			this.content = content ?? Array.Empty<byte>();
		}

		public ContentType ContentType { get; } = new("text", "plain");

		public string MediaType
		{
			get => ContentType.MediaType;
			set => ContentType.MediaType = value;
		}

		public string? CharSet
		{
			get => ContentType.CharSet;
			set => ContentType.CharSet = value;
		}

		/// <summary>The name parameter of the content type.</summary>
		public string? Name
		{
			get => ContentType.Name;
			set => ContentType.Name = value;
		}

		public ContentDisposition? ContentDisposition { get; set; }

		public ContentTransferEncoding ContentTransferEncoding { get; set; } = ContentTransferEncoding.Base64;

		public string? ContentDescription { get; set; }

		public string? ContentId { get; set; }

		public Stream ContentStream => new MemoryStream(content, false);

		public List<IMimePart> Subparts { get; } = new();

		public Stream HeaderStream
		{
			get
			{
				var stream = new MemoryStream();
				MimeConverter.ToEntity(this).Headers.WriteTo(stream);
				stream.Position = 0;
				return stream;
			}
		}

		IReadOnlyList<IMimePart> IMimePart.Subparts => Subparts;
	}
}
