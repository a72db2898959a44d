namespace MailClient.UI.Forms;

public class BaseThemeForm : System.Windows.Forms.Form
{
}
