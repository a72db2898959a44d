namespace MailClient.UI.Forms;

public class FormLongOperation : System.Windows.Forms.Form
{
}
