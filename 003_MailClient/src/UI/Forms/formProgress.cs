namespace MailClient.UI.Forms;

public class formProgress : System.Windows.Forms.Form
{
}
