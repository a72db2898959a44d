using MailClient.Security;

namespace MailClient.UI;

/// <summary>
/// A certificate found by a certificate lookup (a key directory): the certificate, and where it
/// was found.
/// </summary>
public class LookupCertificate
{
	public LookupCertificate(Certificate certificate, string source)
	{
		Certificate = certificate;
		Source = source ?? string.Empty;
	}

	public Certificate Certificate { get; }

	/// <summary>The directory or server the certificate came from.</summary>
	public string Source { get; }
}
