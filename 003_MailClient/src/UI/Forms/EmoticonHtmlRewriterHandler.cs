using System.Drawing;
using HtmlAgilityPack;
using MailClient.HtmlOperations;

namespace MailClient.UI.Forms;

/// <summary>
/// Replaces the text forms of the emoticons ("smileys") in the text of the document by their
/// emoji, so that a template's HTML goes out as the editor shows it. Scripts and styles stay as
/// they are.
/// </summary>
public class EmoticonHtmlRewriterHandler : IHtmlRewriterHandler
{
	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlTextNode text in document.DocumentNode.DescendantsAndSelf().OfType<HtmlTextNode>().ToList())
		{
			string? parent = text.ParentNode?.Name;
			if (parent == "script" || parent == "style")
				continue;
			string decoded = HtmlEntity.DeEntitize(text.Text);
			string replaced = Program.EmoticonManager.ReplaceStringEmoticonsWithImages(decoded, new SizeF(1f, 1f), false);
			if (replaced != HtmlConversion.HtmlConversion.HtmlEscape(decoded))
				text.Text = replaced;
		}
	}
}
