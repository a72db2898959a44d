using RtfPipe;
using RtfPipe.Model;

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

	/// <summary>
	/// The font of text whose RTF names none; a static setting, so it affects every later conversion.
	/// </summary>
	public static string DefaultFontName { get; set; } = "Arial";

	/// <summary>
	/// An image of the converted content: the file the HTML refers to and its format.
	/// </summary>
	public class ImageInfo
	{
		public ImageInfo(string path, ImageFormatType imageFormat)
		{
			Path = path;
			ImageFormat = imageFormat;
		}

		public string Path { get; }

		public ImageFormatType ImageFormat { get; }
	}

	/// <summary>
	/// An image of the converted content with the picture data the RTF holds for it.
	/// </summary>
	public class RtfImageInfo : ImageInfo
	{
		public RtfImageInfo(string path, ImageFormatType imageFormat, byte[] imageData)
			: base(path, imageFormat)
		{
			ImageData = imageData;
		}

		public byte[] ImageData { get; }
	}

	/// <summary>
	/// Converts one RTF text to HTML (RtfPipe); every picture is referred to by a file under
	/// <see cref="ImagesPath"/>, which the caller writes from <see cref="Images"/>.
	/// </summary>
	public class Converter
	{
		private readonly string rtf;
		private readonly List<ImageInfo> images = new();

		public Converter(string rtf)
		{
			this.rtf = rtf;
		}

		/// <summary>The folder the image files are referred to in.</summary>
		public string ImagesPath { get; set; } = string.Empty;

		/// <summary>Paragraphs as div elements instead of p elements.</summary>
		public bool UseDivForParagraphs { get; set; }

		/// <summary>The images of the last conversion.</summary>
		public IList<ImageInfo> Images => images;

		public string Convert()
		{
			images.Clear();
			var settings = new RtfHtmlSettings
			{
				ImageUriGetter = picture =>
				{
					var format = GetImageFormat(picture.MimeType());
					var path = System.IO.Path.Combine(ImagesPath, $"image{images.Count + 1}.{format.ToString().ToLowerInvariant()}");
					images.Add(new RtfImageInfo(path, format, picture.Bytes));
					return new Uri(path).AbsoluteUri;
				},
			};
			if (UseDivForParagraphs)
			{
				settings.ElementTags[ElementType.Paragraph] = HtmlTag.Div;
			}
			var html = Rtf.ToHtml(rtf, settings);
			return "<div style=\"font-family: " + DefaultFontName + "\">" + html + "</div>";
		}

		private static ImageFormatType GetImageFormat(string? mimeType) => mimeType switch
		{
			"image/jpeg" => ImageFormatType.Jpeg,
			"image/bmp" => ImageFormatType.Bmp,
			"image/gif" => ImageFormatType.Gif,
			"image/emf" or "image/x-emf" => ImageFormatType.Emf,
			"image/wmf" or "image/x-wmf" => ImageFormatType.Wmf,
			_ => ImageFormatType.Png,
		};
	}
}
