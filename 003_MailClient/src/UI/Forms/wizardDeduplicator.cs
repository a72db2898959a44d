namespace MailClient.UI.Forms;

public class wizardDeduplicator : System.Windows.Forms.Form
{
}
