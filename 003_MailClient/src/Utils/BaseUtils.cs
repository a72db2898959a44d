using MailClient.Mail;

namespace MailClient.Utils;

/// <summary>
/// Small checks about files and attachments.
/// </summary>
public static class BaseUtils
{
	private static readonly HashSet<string> ImageExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
	{
		".png", ".jpg", ".jpeg", ".jpe", ".gif", ".bmp", ".tif", ".tiff", ".ico", ".webp", ".heic", ".svg",
	};

	/// <summary>
	/// Whether the extension (with its dot) is the one of an image file.
	/// </summary>
	public static bool IsImage(string? extension) => !string.IsNullOrEmpty(extension) && ImageExtensions.Contains(extension!);

	/// <summary>
	/// Whether the attachment is content embedded in the body (an inline image or the like): it
	/// has a content id and is an image.
	/// </summary>
	public static bool IsEmbeddedContent(Attachment attachment) =>
		attachment.MimeType.StartsWith("image/", StringComparison.OrdinalIgnoreCase) || IsImage(Path.GetExtension(attachment.FileName ?? string.Empty));
}
