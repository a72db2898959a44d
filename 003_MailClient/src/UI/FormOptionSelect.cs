namespace MailClient.UI;

public class FormOptionSelect : System.Windows.Forms.Form
{
}
