namespace MailClient.UI.Controls.SettingsControls;

public class FormCreateThemeFromColor : System.Windows.Forms.Form
{
}
