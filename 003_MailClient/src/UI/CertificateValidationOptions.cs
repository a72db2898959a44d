namespace MailClient.UI;

public class CertificateValidationOptions
{
}
