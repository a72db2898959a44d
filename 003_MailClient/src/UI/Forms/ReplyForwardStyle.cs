namespace MailClient.UI.Forms;

public class ReplyForwardStyle
{
}
