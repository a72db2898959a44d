namespace MailClient.UI.Forms;

public class FormSpellCheck : System.Windows.Forms.Form
{
}
