namespace MailClient.Common.UI.Controls;

/// <summary>
/// Which certificates a certificate lookup by address returns.
/// </summary>
public enum CertificateFindType
{
	/// <summary>Any certificate issued for the address (S/MIME).</summary>
	Email,
	/// <summary>Only certificates with a private key.</summary>
	Private,
	/// <summary>OpenPGP keys.</summary>
	PGP,
}
