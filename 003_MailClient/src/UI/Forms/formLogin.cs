namespace MailClient.UI.Forms;

public class formLogin : System.Windows.Forms.Form
{
}
