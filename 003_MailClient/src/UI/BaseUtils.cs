using MailClient.Mail;

namespace MailClient.UI;

/// <summary>
/// Small checks on file names and content locations.
/// </summary>
public static class BaseUtils
{
	private static readonly HashSet<string> imageExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
	{
		".jpg", ".jpeg", ".jpe", ".jfif", ".png", ".gif", ".bmp", ".dib", ".tif", ".tiff", ".ico", ".webp", ".heic", ".heif", ".svg",
	};

	/// <summary>
	/// True when the extension (with or without its dot) or file name is that of a picture.
	/// </summary>
	public static bool IsImage(string extension)
	{
		if (string.IsNullOrEmpty(extension))
			return false;
		string ext = extension.Contains('.') ? Path.GetExtension(extension) : "." + extension;
		return imageExtensions.Contains(ext);
	}

	/// <summary>
	/// True when the attachment is content embedded in the message body: an inline MIME part or
	/// one that the body refers to by its Content-ID.
	/// </summary>
	public static bool IsEmbeddedContent(Attachment attachment)
	{
		if (attachment is not MimePartAttachment part)
			return false;
		var disposition = part.MimePart.ContentDisposition;
		if (disposition != null && disposition.Inline)
			return true;
		return disposition == null && !string.IsNullOrEmpty(part.MimePart.ContentId);
	}

	/// <summary>
	/// True when the attachment is a picture: by the extension of its file name, or else by its
	/// MIME type.
	/// </summary>
	public static bool IsImage(Attachment attachment)
	{
		if (attachment == null)
			return false;
		return IsImage(attachment.FileName ?? string.Empty) || (attachment.MimeType?.StartsWith("image/", StringComparison.OrdinalIgnoreCase) ?? false);
	}
}
