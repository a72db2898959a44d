using HtmlAgilityPack;
using MailClient.HtmlOperations;

namespace MailClient.UI.Signature;

/// <summary>
/// Takes the editor's signature mark (the id "signature") off the elements of a message that is
/// about to go out; the signature itself stays. A draft keeps the mark, so its signature can still
/// be found and replaced when it is opened again, and an answer to the sent message finds only
/// its own signature.
/// </summary>
public class HtmlSignatureTagRewriterHandler : IHtmlRewriterHandler
{
	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode node in (document.DocumentNode.SelectNodes("//*[@id]") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			if (string.Equals(node.GetAttributeValue("id", string.Empty), WebBrowserJsUtils.SignatureElementId, StringComparison.OrdinalIgnoreCase))
			{
				node.Attributes.Remove("id");
			}
		}
	}
}
