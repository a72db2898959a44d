using MailClient.Security;

namespace MailClient.UI;

/// <summary>A certificate (public key) found on a key server.</summary>
public class LookupCertificate
{
	public LookupCertificate(Certificate certificate)
	{
		Certificate = certificate;
	}

	public Certificate Certificate { get; }
}
