namespace MailClient.UI;

public class FormSignatureInfo : System.Windows.Forms.Form
{
}
