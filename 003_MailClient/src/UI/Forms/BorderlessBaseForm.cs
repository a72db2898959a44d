namespace MailClient.UI.Forms;

public class BorderlessBaseForm : System.Windows.Forms.Form
{
}
