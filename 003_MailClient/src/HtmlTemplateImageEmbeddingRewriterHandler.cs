using MailClient.Attachments;
using MailClient.HtmlOperations;

namespace MailClient;

/// <summary>
/// Rewrites a template's HTML so that its images are embedded: each image becomes one of the given
/// attachments, its MIME type told by its file name.
/// </summary>
public class HtmlTemplateImageEmbeddingRewriterHandler : IHtmlRewriterHandler
{
	private readonly List<IAttachment> embeddedParts;
	private readonly Func<string, string> mimeTypeFromFileName;

	public HtmlTemplateImageEmbeddingRewriterHandler(List<IAttachment> embeddedParts, Func<string, string> mimeTypeFromFileName)
	{
		this.embeddedParts = embeddedParts;
		this.mimeTypeFromFileName = mimeTypeFromFileName;
	}
}
