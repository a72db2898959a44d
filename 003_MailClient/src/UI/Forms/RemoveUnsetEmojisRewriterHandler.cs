namespace MailClient.UI.Forms;

public class RemoveUnsetEmojisRewriterHandler
{
}
