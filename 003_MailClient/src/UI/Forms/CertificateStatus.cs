namespace MailClient.UI.Forms;

public class CertificateStatus
{
}
