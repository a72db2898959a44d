namespace MailClient.UI.Forms;

public class FormEditToolStripItems : System.Windows.Forms.Form
{
}
