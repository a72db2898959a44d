namespace MailClient.UI.Forms;

public class formSettings : System.Windows.Forms.Form
{
}
