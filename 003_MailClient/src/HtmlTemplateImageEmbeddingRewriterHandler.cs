using HtmlAgilityPack;
using MailClient.Attachments;
using MailClient.HtmlOperations;

namespace MailClient;

/// <summary>
/// Rewrites a template's HTML so that its images are embedded: each image becomes one of the given
/// attachments, its MIME type told by its file name.
/// </summary>
public class HtmlTemplateImageEmbeddingRewriterHandler : IHtmlRewriterHandler
{
	private readonly List<IAttachment> embeddedParts;
	private readonly Func<string, string> mimeTypeFromFileName;

	public HtmlTemplateImageEmbeddingRewriterHandler(List<IAttachment> embeddedParts, Func<string, string> mimeTypeFromFileName)
	{
		this.embeddedParts = embeddedParts;
		this.mimeTypeFromFileName = mimeTypeFromFileName;
	}

	/// <summary>
	/// Each image read from a file (a file: address or a path) or written as data: becomes an
	/// embedded attachment; the image then refers to it by its Content-ID. Other images stay.
	/// </summary>
	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode image in (document.DocumentNode.SelectNodes("//img[@src]") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			string src = HtmlEntity.DeEntitize(image.GetAttributeValue("src", string.Empty));
			IAttachment? attachment = CreateAttachment(src);
			if (attachment == null)
			{
				continue;
			}
			string contentId = Guid.NewGuid().ToString("N") + "@template";
			((AttachmentComposer)attachment).ContentId = contentId;
			embeddedParts.Add(attachment);
			image.SetAttributeValue("src", "cid:" + contentId);
		}
	}

	private IAttachment? CreateAttachment(string src)
	{
		if (src.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
		{
			int comma = src.IndexOf(',');
			int semicolon = src.IndexOf(';');
			if (comma < 0 || semicolon < 0 || semicolon > comma || !src.Substring(semicolon, comma - semicolon).EndsWith("base64", StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			string contentType = src.Substring(5, semicolon - 5);
			byte[] data;
			try
			{
				data = Convert.FromBase64String(src.Substring(comma + 1));
			}
			catch (FormatException)
			{
				return null;
			}
			string name = "image" + (MimeKit.MimeTypes.TryGetExtension(contentType, out string? extension) ? extension : string.Empty);
			return new AttachmentComposer(AttachmentType.File, name, string.Empty, new MemoryStream(data), null, contentType);
		}

		string? path = null;
		if (Uri.TryCreate(src, UriKind.Absolute, out Uri? uri) && uri.IsFile)
		{
			path = uri.LocalPath;
		}
		else if (Path.IsPathRooted(src))
		{
			path = src;
		}
		if (path == null || !File.Exists(path))
		{
			return null;
		}
		string fileName = Path.GetFileName(path);
		return new AttachmentComposer(AttachmentType.File, fileName, string.Empty, new MemoryStream(File.ReadAllBytes(path)), null, mimeTypeFromFileName(fileName));
	}
}
