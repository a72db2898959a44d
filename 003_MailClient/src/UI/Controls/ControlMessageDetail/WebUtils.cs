namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Helpers for web content.
/// </summary>
public static class WebUtils
{
	/// <summary>
	/// The file extension (with its dot) of the MIME type; null when it has none known.
	/// </summary>
	public static string? GetFileExtensionFromMimeType(string? mimeType)
	{
		return !string.IsNullOrEmpty(mimeType) && MimeKit.MimeTypes.TryGetExtension(mimeType, out string extension) ? extension : null;
	}
}
