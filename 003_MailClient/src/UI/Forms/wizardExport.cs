namespace MailClient.UI.Forms;

public class wizardExport : System.Windows.Forms.Form
{
}
