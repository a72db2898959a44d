using HtmlAgilityPack;

namespace MailClient.UI.Controls;

/// <summary>
/// Reads an HTML document (for example a copied selection) and gives it back changed.
/// </summary>
public class HtmlRewriter : IDisposable
{
	private readonly HtmlDocument document = new HtmlDocument();

	public HtmlRewriter(string html)
	{
		document.LoadHtml(html ?? string.Empty);
	}

	/// <summary>
	/// The images of the document that must be copied with it (those not written in the document
	/// itself as data: addresses): their address and their element.
	/// </summary>
	public IEnumerable<(string Url, HtmlNode Node)> GetCopyableImages()
	{
		return (document.DocumentNode.SelectNodes("//img[@src]") ?? Enumerable.Empty<HtmlNode>())
			.Select(n => (Url: HtmlEntity.DeEntitize(n.GetAttributeValue("src", string.Empty)), Node: n))
			.Where(i => i.Url.Length > 0 && !i.Url.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
			.ToList();
	}

	/// <summary>
	/// The document as it is copied, with its images.
	/// </summary>
	public string GetCopyableHtml() => document.DocumentNode.OuterHtml;

	/// <summary>
	/// A copy of the document without the images that GetCopyableImages gives.
	/// </summary>
	public HtmlDocument RemoveCopyableImages()
	{
		var copy = new HtmlDocument();
		copy.LoadHtml(document.DocumentNode.OuterHtml);
		foreach (HtmlNode image in (copy.DocumentNode.SelectNodes("//img[@src]") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			string src = image.GetAttributeValue("src", string.Empty);
			if (src.Length > 0 && !src.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
				image.Remove();
		}
		return copy;
	}

	/// <summary>
	/// Runs the steps over the document, one after the other.
	/// </summary>
	public void Rewrite(params MailClient.HtmlOperations.IHtmlRewriterHandler[] handlers)
	{
		foreach (MailClient.HtmlOperations.IHtmlRewriterHandler handler in handlers ?? Array.Empty<MailClient.HtmlOperations.IHtmlRewriterHandler>())
		{
			handler?.Rewrite(document);
		}
	}

	/// <summary>
	/// The document as the steps left it.
	/// </summary>
	public string GetRewrittenHtml() => document.DocumentNode.OuterHtml;

	public void Dispose()
	{
	}
}
