using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

namespace MailClient.Common.UI;

public static class ImageExtensions
{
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
	public static void GetBase64EncodedImageSource(StringBuilder sb, Image image, string fileName)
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
	public static void GetBase64EncodedImageSource(StringBuilder sb, Image image, string location, long fileSize)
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
}
