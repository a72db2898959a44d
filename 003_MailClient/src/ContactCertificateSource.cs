namespace MailClient;

/// <summary>The certificates kept with the contacts (their public keys) as a source of certificates.</summary>
public class ContactCertificateSource : ICertificateSource
{
}
