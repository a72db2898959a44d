namespace MailClient.UI.Forms;

public class formSelectContact : System.Windows.Forms.Form
{
}
