namespace MailClient.ThemeEditor.UI.Forms;

public class BorderlessFormWithToolbar : System.Windows.Forms.Form
{
}
