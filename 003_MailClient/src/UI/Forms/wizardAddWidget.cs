namespace MailClient.UI.Forms;

public class wizardAddWidget : System.Windows.Forms.Form
{
}
