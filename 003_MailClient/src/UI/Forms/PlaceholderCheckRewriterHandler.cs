using HtmlAgilityPack;
using MailClient.HtmlOperations;

namespace MailClient.UI.Forms;

/// <summary>
/// Counts the placeholders (from a template: "_em_placeholder" spans) left in a message that is about
/// to be sent.
/// </summary>
public class PlaceholderCheckRewriterHandler : IHtmlRewriterHandler
{
	private const string PlaceholderClass = "_em_placeholder";

	/// <summary>The number of placeholders found by the last run.</summary>
	public int PlaceholderCount { get; private set; }

	public void Rewrite(HtmlDocument document)
	{
		PlaceholderCount = (document.DocumentNode.SelectNodes("//span[@class]") ?? Enumerable.Empty<HtmlNode>())
			.Count(n => n.GetAttributeValue("class", string.Empty).Split(' ').Contains(PlaceholderClass));
	}
}
