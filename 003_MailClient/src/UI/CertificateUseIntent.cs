namespace MailClient.UI;

/// <summary>
/// What a looked-up certificate is going to be used for.
/// </summary>
public enum CertificateUseIntent
{
	Any,
	Encryption,
	/// <summary>Signing, which needs the certificate's private key.</summary>
	Signing,
}
