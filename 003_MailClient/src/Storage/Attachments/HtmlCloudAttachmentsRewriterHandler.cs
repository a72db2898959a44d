using System.Globalization;
using System.Net;
using HtmlAgilityPack;
using MailClient.Attachments.CloudAttachment;
using MailClient.HtmlOperations;

namespace MailClient.Storage.Attachments;

/// <summary>
/// Writes the links of the cloud attachments of a message into its body: one block at the end of
/// the body, listing each file with its service, its link and the date the link expires. A block
/// written before (by an earlier send or a draft) is replaced, and left out when there are no links.
/// </summary>
public class HtmlCloudAttachmentsRewriterHandler : IHtmlRewriterHandler
{
	/// <summary>The attribute that marks the block.</summary>
	public const string BlockAttribute = "x-em-cloudattachments";

	private readonly IReadOnlyList<SentSharedLink> links;

	public HtmlCloudAttachmentsRewriterHandler(IEnumerable<SentSharedLink> links)
	{
		this.links = links?.ToList() ?? new List<SentSharedLink>();
	}

	public void Rewrite(HtmlDocument document)
	{
		foreach (HtmlNode old in (document.DocumentNode.SelectNodes("//*[@" + BlockAttribute + "]") ?? Enumerable.Empty<HtmlNode>()).ToList())
		{
			old.Remove();
		}
		if (links.Count == 0)
		{
			return;
		}

		HtmlNode parent = document.DocumentNode.SelectSingleNode("//body") ?? document.DocumentNode;
		HtmlNode block = document.CreateElement("div");
		block.SetAttributeValue(BlockAttribute, "1");
		var html = new System.Text.StringBuilder("<ul>");
		foreach (SentSharedLink link in links)
		{
			html.Append("<li><a href=\"").Append(WebUtility.HtmlEncode(link.Link.ToString())).Append("\">")
				.Append(WebUtility.HtmlEncode(string.IsNullOrEmpty(link.Filename) ? link.Link.ToString() : link.Filename)).Append("</a>");
			if (!string.IsNullOrEmpty(link.Provider))
			{
				html.Append(" (").Append(WebUtility.HtmlEncode(link.Provider)).Append(')');
			}
			if (link.ExpirationDate is DateTime expires)
			{
				html.Append(" &ndash; ").Append(WebUtility.HtmlEncode(expires.ToLocalTime().ToString("d", CultureInfo.CurrentCulture)));
			}
			html.Append("</li>");
		}
		html.Append("</ul>");
		block.InnerHtml = html.ToString();
		parent.AppendChild(block);
	}
}
