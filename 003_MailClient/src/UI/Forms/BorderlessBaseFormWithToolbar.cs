namespace MailClient.UI.Forms;

public class BorderlessBaseFormWithToolbar : System.Windows.Forms.Form
{
}
