namespace MailClient.UI.Forms;

public class FormHtmlEditor : System.Windows.Forms.Form
{
}
