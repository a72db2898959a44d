namespace MailClient.UI;

/// <summary>
/// What a looked-up certificate is going to be used for.
/// </summary>
public enum CertificateUseIntent
{
	Any,
	Encryption,
}
