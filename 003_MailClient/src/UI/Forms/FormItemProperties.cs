namespace MailClient.UI.Forms;

public class FormItemProperties : System.Windows.Forms.Form
{
}
