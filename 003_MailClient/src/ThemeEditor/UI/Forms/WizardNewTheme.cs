namespace MailClient.ThemeEditor.UI.Forms;

public class WizardNewTheme : System.Windows.Forms.Form
{
}
