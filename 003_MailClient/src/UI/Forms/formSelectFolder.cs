namespace MailClient.UI.Forms;

public class formSelectFolder : System.Windows.Forms.Form
{
}
