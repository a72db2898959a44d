namespace MailClient.UI.Forms;

public class EmoticonHtmlRewriterHandler
{
}
