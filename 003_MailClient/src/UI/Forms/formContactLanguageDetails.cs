namespace MailClient.UI.Forms;

public class formContactLanguageDetails : System.Windows.Forms.Form
{
}
