namespace MailClient.Security.CertificateStorage;

public interface ICertificateLookupService
{
}
