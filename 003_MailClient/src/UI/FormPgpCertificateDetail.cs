namespace MailClient.UI;

public class FormPgpCertificateDetail : System.Windows.Forms.Form
{
}
