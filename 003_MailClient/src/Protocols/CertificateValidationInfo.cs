namespace MailClient.Protocols;

public class CertificateValidationInfo
{
}
