namespace MailClient.UI.Forms;

public class FormInputBox : System.Windows.Forms.Form
{
}
