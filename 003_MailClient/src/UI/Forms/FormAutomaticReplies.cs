namespace MailClient.UI.Forms;

public class FormAutomaticReplies : System.Windows.Forms.Form
{
}
