namespace MailClient.UI.Forms;

public class FormPasswordInputDialog : System.Windows.Forms.Form
{
}
