namespace MailClient.UI.Forms;

public class RemoveSpellcheckAttributeRewriterHandler
{
}
