namespace MailClient.UI.Forms;

public class FormEditNote : System.Windows.Forms.Form
{
}
