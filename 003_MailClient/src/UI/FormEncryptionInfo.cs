namespace MailClient.UI;

/// <summary>
/// Shows what the encryption of a message (or of a PGP block) says: whether it could be
/// decrypted, with which certificate and algorithm, and the problems found.
/// </summary>
public class FormEncryptionInfo : CryptoInfoFormBase
{
	/// <summary>The encryption of a message decoded as a whole.</summary>
	public FormEncryptionInfo(IEncryptionInfo encryption)
		: this(encryption, null)
	{
	}

	/// <summary>The encryption of a PGP block of a message from <paramref name="senderAddress"/>.</summary>
	public FormEncryptionInfo(PGPDecodedMessage message, string senderAddress)
		: this(message?.Encryption, senderAddress)
	{
	}

	private FormEncryptionInfo(IEncryptionInfo encryption, string senderAddress)
		: base("Encryption")
	{
		encryption ??= EncryptionInfo.NotEncrypted;
		bool good = encryption.IsEncrypted && encryption.EncryptionDecoded && (encryption.Problems?.Count ?? 0) == 0;
		SetHeadline(!encryption.IsEncrypted ? "The message is not encrypted."
			: encryption.EncryptionDecoded ? "The message was encrypted and has been decrypted."
			: encryption.EncryptionCertificatePasswordNeeded ? "The message is encrypted; the password of your private key is needed to decrypt it."
			: "The message is encrypted and could not be decrypted.", good || !encryption.IsEncrypted);
		AddDetail("From", senderAddress);
		AddDetail("Algorithm", encryption.Algorithm);
		var certificate = encryption.DecryptionCertificate;
		if (certificate != null)
			AddDetail("Decrypted with", !string.IsNullOrEmpty(certificate.FriendlyName) ? certificate.FriendlyName : certificate.Subject);
		AddProblems(encryption.Problems);
		SetCertificates(certificate == null ? null : new[] { certificate });
	}
}
