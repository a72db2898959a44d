using System.Drawing;
using System.Drawing.Imaging;
using HtmlAgilityPack;
using MailClient.HtmlOperations;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Embeds the images of an outgoing message: an image read from a file (a file: address or a path)
/// or written as data: becomes an inline MIME part that the image then refers to by its Content-ID.
/// Images already referring to a Content-ID are reported through <see cref="CidFound"/>, so the
/// caller can add the part they stand for. Large images may be made smaller first.
/// </summary>
public class HtmlImageEmbeddingRewriterHandler : IHtmlRewriterHandler
{
	/// <summary>The longest side an image keeps when large images are resized.</summary>
	private const int MaxImageSide = 1600;

	private readonly bool resizeLargeImages;
	private readonly MailView? view;
	private readonly List<IMimePart> embeddedParts;

	public HtmlImageEmbeddingRewriterHandler(bool resizeLargeImages, MailView? view, List<IMimePart> embeddedParts)
	{
		this.resizeLargeImages = resizeLargeImages;
		this.view = view;
		this.embeddedParts = embeddedParts;
	}

	public class CidFoundEventArgs : EventArgs
	{
		public CidFoundEventArgs(string contentId)
		{
			ContentId = contentId;
		}

		public string ContentId { get; }
	}

	public class ErrorOccurredEventArgs : EventArgs
	{
		public ErrorOccurredEventArgs(string? filePath, Exception exception)
		{
			FilePath = filePath;
			Exception = exception;
		}

		/// <summary>The file of the image; null for an image written in the document.</summary>
		public string? FilePath { get; }

		public Exception Exception { get; }
	}

	/// <summary>An image refers to a Content-ID.</summary>
	public event EventHandler<CidFoundEventArgs>? CidFound;

	/// <summary>An image could not be read; it is left as it was.</summary>
	public event EventHandler<ErrorOccurredEventArgs>? ErrorOccurred;

	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode image in (document.DocumentNode.SelectNodes("//img[@src]") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			string src = HtmlEntity.DeEntitize(image.GetAttributeValue("src", string.Empty));
			if (src.StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
			{
				CidFound?.Invoke(this, new CidFoundEventArgs(Uri.UnescapeDataString(src.Substring(4))));
				continue;
			}

			string? filePath = null;
			try
			{
				byte[]? data;
				string? mediaType;
				string name;
				if (src.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
				{
					if (!TryDecodeDataUrl(src, out data, out mediaType))
					{
						continue;
					}
					name = "image" + (MimeKit.MimeTypes.TryGetExtension(mediaType, out string? extension) ? extension : string.Empty);
				}
				else
				{
					if (Uri.TryCreate(src, UriKind.Absolute, out Uri? uri) && uri.IsFile)
					{
						filePath = uri.LocalPath;
					}
					else if (Path.IsPathRooted(src))
					{
						filePath = src;
					}
					if (filePath == null)
					{
						continue;
					}
					data = File.ReadAllBytes(filePath);
					name = Path.GetFileName(filePath);
					mediaType = MimeKit.MimeTypes.GetMimeType(name);
				}

				if (resizeLargeImages)
				{
					data = Shrink(data, ref mediaType);
				}

				string contentId = Guid.NewGuid().ToString("N") + "@" + (view != null ? "reply" : "compose");
				var part = new MailComposer.MimePart(data)
				{
					MediaType = mediaType,
					Name = name,
					ContentId = contentId,
					ContentDisposition = new ContentDisposition("inline"),
				};
				embeddedParts.Add(part);
				image.SetAttributeValue("src", "cid:" + contentId);
			}
			catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
			{
				ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(filePath, ex));
			}
		}
	}

	private static bool TryDecodeDataUrl(string src, out byte[]? data, out string? mediaType)
	{
		data = null;
		mediaType = null;
		int comma = src.IndexOf(',');
		int semicolon = src.IndexOf(';');
		if (comma < 0 || semicolon < 0 || semicolon > comma || !src.Substring(semicolon, comma - semicolon).EndsWith("base64", StringComparison.OrdinalIgnoreCase))
		{
			return false;
		}
		mediaType = src.Substring(5, semicolon - 5);
		try
		{
			data = Convert.FromBase64String(src.Substring(comma + 1));
			return true;
		}
		catch (FormatException)
		{
			return false;
		}
	}

	/// <summary>
	/// The image made smaller when a side is longer than <see cref="MaxImageSide"/> (as PNG, or JPEG
	/// for JPEG images); other data stays as it is.
	/// </summary>
	private static byte[] Shrink(byte[] data, ref string mediaType)
	{
		try
		{
			using var input = new MemoryStream(data);
			using Image original = Image.FromStream(input);
			int longest = Math.Max(original.Width, original.Height);
			if (longest <= MaxImageSide)
			{
				return data;
			}
			double scale = (double)MaxImageSide / longest;
			using var resized = new Bitmap(original, new Size(Math.Max(1, (int)(original.Width * scale)), Math.Max(1, (int)(original.Height * scale))));
			using var output = new MemoryStream();
			bool jpeg = string.Equals(mediaType, "image/jpeg", StringComparison.OrdinalIgnoreCase);
			resized.Save(output, jpeg ? ImageFormat.Jpeg : ImageFormat.Png);
			mediaType = jpeg ? "image/jpeg" : "image/png";
			return output.ToArray();
		}
		catch (ArgumentException)
		{
			// Not an image the system can read: sent as it is.
			return data;
		}
	}
}
