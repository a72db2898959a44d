namespace MailClient.UI.Forms;

public class ConversationId
{
}
