namespace MailClient.UI.Forms;

public class formDownloadVersion : System.Windows.Forms.Form
{
}
