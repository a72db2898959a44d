namespace MailClient.UI.Controls;

public class HtmlImageRewriterHandler
{
}
