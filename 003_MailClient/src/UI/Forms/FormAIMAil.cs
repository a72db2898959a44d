namespace MailClient.UI.Forms;

public class FormAIMAil : System.Windows.Forms.Form
{
}
