namespace MailClient.UI.Forms;

public class formAttachmentHistory : System.Windows.Forms.Form
{
}
