namespace MailClient.UI.Forms;

public class FormPromptNewPassword : System.Windows.Forms.Form
{
}
