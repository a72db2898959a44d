namespace MailClient.UI.Forms;

public class PlaceholderCheckRewriterHandler
{
}
