namespace MailClient.UI.Forms;

public class formEditSignature : System.Windows.Forms.Form
{
}
