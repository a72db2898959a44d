namespace MailClient.Mail;

/// <summary>An attachment of a message: a MIME part, a cloud link, or a link to a file on the web.</summary>
public abstract class Attachment
{
	/// <summary>The file name to save under, safe for the file system.</summary>
	public abstract string? FileName { get; }

	/// <summary>The name shown to the user.</summary>
	public virtual string? DisplayName => FileName;

	/// <summary>The file name as the message gives it.</summary>
	public virtual string? RawFileName => FileName;

	/// <summary>The media type of the content.</summary>
	public virtual string MimeType => MimeKit.MimeTypes.GetMimeType(FileName ?? string.Empty);

	/// <summary>The size in bytes; 0 when unknown.</summary>
	public virtual long Size => 0;

	/// <summary>A new stream over the content.</summary>
	public abstract Stream ContentStream { get; }

	/// <summary>Whether the attachment's content can be moved to a cloud storage and sent as a link.</summary>
	public virtual bool CanBeUploadedToCloud => false;

	/// <summary>The upload or change running on the attachment, null when none is.</summary>
	public Task? UpdateTask { get; set; }

	/// <summary>Writes the content to the file at <paramref name="path"/>.</summary>
	public virtual void Save(string path)
	{
		using var content = ContentStream;
		using var file = File.Create(path);
		content.CopyTo(file);
	}

	public static Attachment Create(IMimePart part) => new MimePartAttachment(part);

	public static Attachment Create(IMimePart part, IMail? sourceMail, string? displayName = null)
		=> new MimePartAttachment(part, displayName);

	/// <summary>A whole message attached as message/rfc822.</summary>
	public static Attachment Create(IMail mail) => new MimePartAttachment(mail);

	/// <summary>A file on the web, known by its address, name and size.</summary>
	public static UriAttachment Create(string uri, string name, long size) => new(uri, name, size);

	/// <summary>Makes a name safe as a file name by replacing the characters the file system refuses.</summary>
	protected static string? ToValidFileName(string? name)
	{
		if (string.IsNullOrEmpty(name))
			return name;
		var invalid = Path.GetInvalidFileNameChars();
		return new string(name!.Select(c => Array.IndexOf(invalid, c) >= 0 || c == '/' || c == '\\' ? '_' : c).ToArray()).Trim();
	}

	public override string ToString() => DisplayName ?? FileName ?? base.ToString();
}
