using System.Drawing;
using HtmlAgilityPack;
using MailClient.HtmlOperations;

namespace MailClient.UI.Controls;

/// <summary>
/// A rewriting step over the images of a document: each image address (with the size written in
/// the element, empty when none) is offered to <see cref="OnProcessImage"/>, which may give a new
/// address.
/// </summary>
public class HtmlImageRewriterHandler : IHtmlRewriterHandler
{
	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode image in (document.DocumentNode.SelectNodes("//img[@src]") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			string url = HtmlEntity.DeEntitize(image.GetAttributeValue("src", string.Empty));
			var size = new Size(GetLength(image, "width"), GetLength(image, "height"));
			if (OnProcessImage(url, size, out string newUrl))
			{
				image.SetAttributeValue("src", newUrl);
			}
		}
	}

	/// <summary>
	/// Gives the new address of the image; false leaves the image as it is.
	/// </summary>
	protected virtual bool OnProcessImage(string url, Size size, out string newUrl)
	{
		newUrl = url;
		return false;
	}

	private static int GetLength(HtmlNode image, string name)
	{
		string value = image.GetAttributeValue(name, string.Empty).Trim();
		if (value.EndsWith("px", StringComparison.OrdinalIgnoreCase))
		{
			value = value.Substring(0, value.Length - 2);
		}
		return int.TryParse(value, out int length) ? length : 0;
	}
}
