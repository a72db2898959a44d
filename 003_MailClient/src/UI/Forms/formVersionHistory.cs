namespace MailClient.UI.Forms;

public class formVersionHistory : System.Windows.Forms.Form
{
}
