using MailClient.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// A signed or encrypted mail read through its decoding: the decoded mail, the mail as stored,
/// and what the decoding found.
/// </summary>
public interface ICryptographicDecoder : IMail
{
	/// <summary>The mail as stored (signed or encrypted).</summary>
	IMail OriginalMail { get; }

	/// <summary>The state of the signature and of the encryption.</summary>
	ICryptographicInfo Info { get; }
}

/// <summary>
/// What the decoding of a mail found: its signature and its encryption; StateChanged tells when
/// this changes (a password was given, a certificate was found...).
/// </summary>
public interface ICryptographicInfo
{
	event EventHandler? StateChanged;

	bool IsEncrypted { get; }

	/// <summary>The signature; null when the mail is not signed.</summary>
	ISignatureInfo? Signature { get; }

	/// <summary>The encryption; null when the mail is not encrypted.</summary>
	IEncryptionInfo? Encryption { get; }
}

/// <summary>
/// The encryption of a mail.
/// </summary>
public interface IEncryptionInfo
{
	/// <summary>Whether the mail could be decrypted.</summary>
	bool EncryptionDecoded { get; }

	/// <summary>Whether the certificate that decrypts the mail needs its password.</summary>
	bool EncryptionCertificatePasswordNeeded { get; }
}
