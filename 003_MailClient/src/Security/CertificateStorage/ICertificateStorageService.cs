namespace MailClient.Security.CertificateStorage;

public interface ICertificateStorageService
{
}
