namespace MailClient.Security.CertificateStorage;

public class Keys
{
}
