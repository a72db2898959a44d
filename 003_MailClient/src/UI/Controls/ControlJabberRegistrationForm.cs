namespace MailClient.UI.Controls;

public class ControlJabberRegistrationForm : System.Windows.Forms.Form
{
}
