using MailClient.UI.Attachments;

namespace MailClient.Attachments;

/// <summary>An attachment being added to an item, from a stream or from a file on disk.</summary>
public class AttachmentComposer : IAttachment
{
	private readonly byte[]? content;
	private readonly string? filePath;

	public AttachmentComposer(AttachmentType attachmentType, string filename, string description, Stream content,
		IAttachmentsItem? parentItem, string? contentType = null)
		: this(attachmentType, filename, description, parentItem, contentType)
	{
		using var buffer = new MemoryStream();
		if (content != null)
		{
			if (content.CanSeek)
				content.Position = 0;
			content.CopyTo(buffer);
		}
		this.content = buffer.ToArray();
	}

	/// <summary>An attachment read from the file at <paramref name="filePath"/> when it is saved.</summary>
	public AttachmentComposer(AttachmentType attachmentType, string filename, string description, string filePath,
		IAttachmentsItem? parentItem, string? contentType = null)
		: this(attachmentType, filename, description, parentItem, contentType)
	{
		this.filePath = filePath;
	}

	private AttachmentComposer(AttachmentType attachmentType, string filename, string description, IAttachmentsItem? parentItem, string? contentType)
	{
		AttachmentType = attachmentType;
		Filename = filename ?? string.Empty;
		Description = description ?? string.Empty;
		ParentItem = parentItem;
		ContentType = string.IsNullOrEmpty(contentType) ? MimeKit.MimeTypes.GetMimeType(Filename) : contentType!;
	}

	public AttachmentType AttachmentType { get; }

	public long Oid => 0;

	public string Filename { get; }

	public string Description { get; }

	public string ContentType { get; }

	public string? ContentId { get; set; }

	public long Size => content?.LongLength ?? (File.Exists(filePath) ? new FileInfo(filePath).Length : 0);

	public Uri? ReferenceUri => null;

	public Stream ContentStream => content != null ? new MemoryStream(content, false) : File.OpenRead(filePath!);

	public IAttachmentsItem? ParentItem { get; }

	/// <summary>Whether the content can still be read: always for a stream, while the file exists for a file.</summary>
	public bool AttachmentSourceExists() => content != null || File.Exists(filePath);
}
