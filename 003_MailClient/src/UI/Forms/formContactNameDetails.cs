namespace MailClient.UI.Forms;

public class formContactNameDetails : System.Windows.Forms.Form
{
}
