namespace MailClient.UI.Forms;

public class formLicense : System.Windows.Forms.Form
{
}
