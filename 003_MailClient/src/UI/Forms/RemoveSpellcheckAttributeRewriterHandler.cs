using HtmlAgilityPack;
using MailClient.HtmlOperations;

namespace MailClient.UI.Forms;

/// <summary>
/// Removes the "spellcheck" attributes that the editor puts on elements, so they do not go out with
/// the message.
/// </summary>
public class RemoveSpellcheckAttributeRewriterHandler : IHtmlRewriterHandler
{
	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode node in (document.DocumentNode.SelectNodes("//*[@spellcheck]") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			node.Attributes.Remove("spellcheck");
		}
	}
}
