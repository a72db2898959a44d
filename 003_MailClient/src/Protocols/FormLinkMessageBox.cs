namespace MailClient.Protocols;

public class FormLinkMessageBox : System.Windows.Forms.Form
{
}
