namespace MailClient.HtmlOperations;

/// <summary>
/// One step of an <see cref="MailClient.UI.Controls.HtmlRewriter"/>: it reads and changes the parsed
/// document in place. Steps run in the order they are given.
/// </summary>
public interface IHtmlRewriterHandler
{
	void Rewrite(HtmlAgilityPack.HtmlDocument document);
}
