using HtmlAgilityPack;
using MailClient.HtmlOperations;

namespace MailClient.UI.Forms;

/// <summary>
/// Before sending, turns @mentions that were started in the editor but never set to a person (a
/// mention element without a target) back into their plain text, so no half-made mention goes out.
/// </summary>
public class RemoveUnsetMentionsRewriterHandler : IHtmlRewriterHandler
{
	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode node in (document.DocumentNode.SelectNodes("//*[@type='mention']") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			if (string.IsNullOrEmpty(node.GetAttributeValue("href", null)))
			{
				node.ParentNode.ReplaceChild(HtmlTextNode.CreateNode(HtmlEntity.Entitize(node.InnerText)), node);
			}
		}
	}
}
