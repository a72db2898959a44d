using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using MailClient.Utils;

namespace MailClient.Common.UI;

public static class ImageExtensions
{
	private const int ExifOrientationId = 0x0112;

	/// <summary>
	/// Extra resolutions added to images with AddResolution.
	/// </summary>
	private static readonly ConditionalWeakTable<Image, List<Image>> resolutions = new ConditionalWeakTable<Image, List<Image>>();

	/// <summary>
	/// Whether other resolutions can be added to the image (they are kept beside it).
	/// </summary>
	public static bool SupportsMultipleResolutions(this Image image)
	{
		return image != null;
	}

	/// <summary>
	/// Keeps another resolution of the same picture with the image; GetResolution picks among them.
	/// </summary>
	public static void AddResolution(this Image image, Image resolution)
	{
		lock (resolutions)
		{
			resolutions.GetOrCreateValue(image).Add(resolution);
		}
	}

	/// <summary>
	/// Of the image and its added resolutions, the smallest at least as large as the size, else
	/// the largest.
	/// </summary>
	public static Image GetResolution(this Image image, Size size)
	{
		List<Image> candidates;
		lock (resolutions)
		{
			if (!resolutions.TryGetValue(image, out List<Image> added) || added.Count == 0)
			{
				return image;
			}
			candidates = new List<Image>(added) { image };
		}
		int wanted = Math.Max(size.Width, size.Height);
		Image best = candidates.Where(i => Math.Max(i.Width, i.Height) >= wanted).OrderBy(i => i.Width * i.Height).FirstOrDefault();
		return best ?? candidates.OrderByDescending(i => i.Width * i.Height).First();
	}

	/// <summary>
	/// The size the image is shown at after the rotation its EXIF orientation asks for.
	/// </summary>
	public static Size GetImageSizeWithExifRotation(this Image image)
	{
		if (Array.IndexOf(image.PropertyIdList, ExifOrientationId) >= 0)
		{
			PropertyItem item = image.GetPropertyItem(ExifOrientationId);
			int orientation = item.Value != null && item.Value.Length > 0 ? item.Value[0] : 1;
			if (orientation >= 5 && orientation <= 8)
			{
				return new Size(image.Height, image.Width);
			}
		}
		return image.Size;
	}

	/// <summary>
	/// Creates an image of the size through the factory; null when the size is empty or the image
	/// cannot be made.
	/// </summary>
	public static T CreateImage<T>(Func<Size, T> factory, Size size) where T : Image
	{
		if (size.Width <= 0 || size.Height <= 0)
		{
			return null;
		}
		try
		{
			return factory(size);
		}
		catch (Exception ex) when (ex is ArgumentException || ex is OutOfMemoryException || ex is ExternalException)
		{
			return null;
		}
	}

	/// <summary>
	/// Appends the image as a data URI (for an img src); the file name picks the image type.
	/// </summary>
	public static void GetBase64EncodedImageSource(this StringBuilder sb, Image image, string fileName)
	{
		ImageFormat format = GetFormat(fileName, image);
		using (var stream = new MemoryStream())
		{
			image.Save(stream, format);
			AppendDataUri(sb, GetMimeType(format), stream.GetBuffer(), (int)stream.Length);
		}
	}

	/// <summary>
	/// Appends the image loaded from the file as a data URI; the file's own bytes are used when
	/// they are still there and of the same size, so the original encoding is kept.
	/// </summary>
	public static void GetBase64EncodedImageSource(this StringBuilder sb, Image image, string location, long fileSize)
	{
		ImageFormat format = GetFormat(location, image);
		if (!string.IsNullOrEmpty(location) && File.Exists(location) && new FileInfo(location).Length == fileSize && fileSize <= int.MaxValue)
		{
			byte[] bytes = File.ReadAllBytes(location);
			AppendDataUri(sb, GetMimeType(format), bytes, bytes.Length);
			return;
		}
		GetBase64EncodedImageSource(sb, image, location);
	}

	public static void GetBase64EncodedSvgSource(StringBuilder sb, Stream stream)
	{
		AppendStream(sb, "image/svg+xml", stream);
	}

	public static void GetBase64EncodedWebpSource(StringBuilder sb, Stream stream)
	{
		AppendStream(sb, "image/webp", stream);
	}

	private static void AppendStream(StringBuilder sb, string mimeType, Stream stream)
	{
		using (var buffer = new MemoryStream())
		{
			stream.CopyTo(buffer);
			AppendDataUri(sb, mimeType, buffer.GetBuffer(), (int)buffer.Length);
		}
	}

	private static void AppendDataUri(StringBuilder sb, string mimeType, byte[] bytes, int length)
	{
		sb.Append("data:").Append(mimeType).Append(";base64,");
		sb.Append(Convert.ToBase64String(bytes, 0, length));
	}

	private static ImageFormat GetFormat(string fileName, Image image)
	{
		switch (Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant())
		{
			case ".jpg":
			case ".jpeg":
				return ImageFormat.Jpeg;
			case ".gif":
				return ImageFormat.Gif;
			case ".bmp":
				return ImageFormat.Bmp;
			case ".png":
				return ImageFormat.Png;
		}
		if (image.RawFormat.Guid == ImageFormat.Jpeg.Guid)
		{
			return ImageFormat.Jpeg;
		}
		if (image.RawFormat.Guid == ImageFormat.Gif.Guid)
		{
			return ImageFormat.Gif;
		}
		return ImageFormat.Png;
	}

	private static string GetMimeType(ImageFormat format)
	{
		if (format.Guid == ImageFormat.Jpeg.Guid)
		{
			return "image/jpeg";
		}
		if (format.Guid == ImageFormat.Gif.Guid)
		{
			return "image/gif";
		}
		if (format.Guid == ImageFormat.Bmp.Guid)
		{
			return "image/bmp";
		}
		return "image/png";
	}

	/// <summary>Appends the image, saved in the format, as base64 (without the data URI prefix).</summary>
	public static void SaveAsBase64(this Image image, StringBuilder sb, ImageFormat format)
	{
		using (var stream = new MemoryStream())
		{
			image.Save(stream, format);
			sb.Append(Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length));
		}
	}

	/// <summary>Saves the image as a PNG file among the temporary files; its path, or null when it cannot be saved.</summary>
	public static string? SaveToTemporaryFile(this Image image)
	{
		string path = Path.Combine(TemporaryFilesManager.CreateTemporarySubfolder(), "image.png");
		try
		{
			image.Save(path, ImageFormat.Png);
			return path;
		}
		catch (Exception ex) when (ex is ExternalException || ex is IOException || ex is UnauthorizedAccessException)
		{
			return null;
		}
	}

	/// <summary>The size scaled down, keeping its proportions, to fit the maximum.</summary>
	public static Size GetScaledImageSize(this Size imageSize, Size maxSize)
	{
		return CommonPaintUtils.GetScaledImageSize(imageSize, maxSize, true);
	}
}
