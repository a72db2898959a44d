namespace MailClient.UI.Signature;

public class HtmlSignatureTagRewriterHandler
{
}
