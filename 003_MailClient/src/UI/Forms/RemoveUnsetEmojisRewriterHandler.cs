using HtmlAgilityPack;
using MailClient.HtmlOperations;

namespace MailClient.UI.Forms;

/// <summary>
/// Before sending, turns ":name" emoji suggestions that were started in the editor but never set to
/// an emoji (an emoji suggestion element left in the text) back into their plain text.
/// </summary>
public class RemoveUnsetEmojisRewriterHandler : IHtmlRewriterHandler
{
	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode node in (document.DocumentNode.SelectNodes("//*[@type='emoji']") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			node.ParentNode.ReplaceChild(HtmlTextNode.CreateNode(HtmlEntity.Entitize(node.InnerText)), node);
		}
	}
}
