namespace MailClient.UI.Forms;

public class ActionAttachment
{
}
