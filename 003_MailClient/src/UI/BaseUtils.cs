using MailClient.Mail;

namespace MailClient.UI;

/// <summary>
/// What kind of content files and parts of mails hold.
/// </summary>
public class BaseUtils
{
	private static readonly HashSet<string> ImageExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
	{
		".png", ".jpg", ".jpeg", ".jpe", ".gif", ".bmp", ".tif", ".tiff", ".ico", ".webp", ".heic", ".svg",
	};

	/// <summary>Whether files with the extension (with its dot) are images.</summary>
	public static bool IsImage(string? extension) => extension != null && ImageExtensions.Contains(extension);

	/// <summary>Whether the attachment is an image (by its type or its file name).</summary>
	public static bool IsImage(Attachment attachment)
	{
		return attachment.MimeType.StartsWith("image/", StringComparison.OrdinalIgnoreCase) || IsImage(Path.GetExtension(attachment.FileName ?? string.Empty));
	}

	/// <summary>
	/// Whether the attachment is content embedded in the body (referred to by its Content-ID and
	/// shown inline), rather than a file attached to the mail.
	/// </summary>
	public static bool IsEmbeddedContent(Attachment attachment)
	{
		if (attachment is not MimePartAttachment { MimePart: var part } || string.IsNullOrEmpty(part.ContentId))
			return false;
		return part.ContentDisposition == null || part.ContentDisposition.Inline;
	}
}
