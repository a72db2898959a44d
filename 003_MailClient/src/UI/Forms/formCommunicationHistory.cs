namespace MailClient.UI.Forms;

public class formCommunicationHistory : System.Windows.Forms.Form
{
}
