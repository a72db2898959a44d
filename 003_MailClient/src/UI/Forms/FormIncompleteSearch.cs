namespace MailClient.UI.Forms;

public class FormIncompleteSearch : System.Windows.Forms.Form
{
}
