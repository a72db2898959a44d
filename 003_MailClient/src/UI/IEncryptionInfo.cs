using MailClient.Security;

namespace MailClient.UI;

/// <summary>What the encryption of a message (or of an encrypted block) says.</summary>
public interface IEncryptionInfo
{
	/// <summary>Whether the content is encrypted at all.</summary>
	bool IsEncrypted { get; }

	/// <summary>Whether the content could be decrypted.</summary>
	bool EncryptionDecoded { get; }

	/// <summary>Whether decrypting needs the password of the private key (not given yet).</summary>
	bool EncryptionCertificatePasswordNeeded { get; }

	/// <summary>The certificate whose private key decrypted the content, or null.</summary>
	Certificate DecryptionCertificate { get; }

	/// <summary>The encryption algorithm, when known.</summary>
	string Algorithm { get; }

	/// <summary>What went wrong while decrypting (empty when nothing did).</summary>
	IReadOnlyList<string> Problems { get; }
}

/// <summary>The encryption of a message as a decoder found it.</summary>
public class EncryptionInfo : IEncryptionInfo
{
	/// <summary>The information of content that is not encrypted.</summary>
	public static EncryptionInfo NotEncrypted => new EncryptionInfo();

	public bool IsEncrypted { get; set; }

	public bool EncryptionDecoded { get; set; }

	public bool EncryptionCertificatePasswordNeeded { get; set; }

	public Certificate DecryptionCertificate { get; set; }

	public string Algorithm { get; set; } = string.Empty;

	public List<string> Problems { get; } = new List<string>();

	IReadOnlyList<string> IEncryptionInfo.Problems => Problems;
}
