using MailClient.Security;

namespace MailClient.UI.Forms;

/// <summary>What the lookup found for one recipient: the certificate to encrypt to, or none.</summary>
public class CertificateStatus
{
	public CertificateStatus(Certificate? certificate)
	{
		Certificate = certificate;
	}

	/// <summary>The recipient's certificate for encryption, null when none was found.</summary>
	public Certificate? Certificate { get; }

	/// <summary>Whether a certificate was found.</summary>
	public bool Found => Certificate != null;
}
