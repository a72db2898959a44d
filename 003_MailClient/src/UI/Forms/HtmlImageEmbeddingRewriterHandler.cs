namespace MailClient.UI.Forms;

public class HtmlImageEmbeddingRewriterHandler
{
}
