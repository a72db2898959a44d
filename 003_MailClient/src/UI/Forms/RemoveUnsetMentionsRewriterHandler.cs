namespace MailClient.UI.Forms;

public class RemoveUnsetMentionsRewriterHandler
{
}
