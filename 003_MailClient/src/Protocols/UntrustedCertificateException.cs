namespace MailClient.Protocols;

public class UntrustedCertificateException : Exception
{
}
