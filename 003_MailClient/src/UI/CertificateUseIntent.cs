namespace MailClient.UI;

public class CertificateUseIntent
{
}
