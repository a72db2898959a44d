namespace MailClient.UI.Forms;

public class FormQRExport : System.Windows.Forms.Form
{
}
