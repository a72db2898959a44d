namespace MailClient.UI.Forms;

public class formGoToDate : System.Windows.Forms.Form
{
}
