namespace MailClient.UI;

public class FormEncryptionInfo : System.Windows.Forms.Form
{
}
