namespace MailClient.UI.Controls.ControlMessageDetail;

public class FormWebBrowserSearch : System.Windows.Forms.Form
{
}
