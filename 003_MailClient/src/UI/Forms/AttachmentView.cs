namespace MailClient.UI.Forms;

public class AttachmentView
{
}
