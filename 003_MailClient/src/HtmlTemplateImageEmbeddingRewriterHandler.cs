namespace MailClient;

public class HtmlTemplateImageEmbeddingRewriterHandler
{
}
