namespace MailClient.UI.Forms;

public class FormBanner : System.Windows.Forms.Form
{
}
