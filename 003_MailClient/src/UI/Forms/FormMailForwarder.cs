namespace MailClient.UI.Forms;

public class FormMailForwarder : System.Windows.Forms.Form
{
}
