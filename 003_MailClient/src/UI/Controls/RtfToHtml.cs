namespace MailClient.UI.Controls;

/// <summary>
/// Conversion of RTF content to HTML (as pasted into the HTML editor).
/// </summary>
public class RtfToHtml
{
	/// <summary>
	/// The format of an image embedded in the RTF content.
	/// </summary>
	public enum ImageFormatType
	{
		Bmp,
		Emf,
		Exif,
		Gif,
		Icon,
		Jpeg,
		MemoryBmp,
		Png,
		Tiff,
		Wmf,
	}
}
