using MailClient.Security;

namespace MailClient.UI;

/// <summary>
/// The signature of a mail.
/// </summary>
public interface ISignatureInfo
{
	/// <summary>The certificates that came with the signature and are not in the store yet.</summary>
	IEnumerable<Certificate> NewCertificates { get; }
}
