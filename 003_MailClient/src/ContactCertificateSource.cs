namespace MailClient;

public class ContactCertificateSource
{
}
