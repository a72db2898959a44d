using MailClient.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// A signed or encrypted message as it reads once decoded: the decoded content (this is the
/// message), the message as received (<see cref="OriginalMail"/>) and what the decoding found
/// (<see cref="Info"/>).
/// </summary>
public interface ICryptographicDecoder : IMail
{
	/// <summary>The message as it was received.</summary>
	IMail OriginalMail { get; }

	/// <summary>What the signature and the encryption say.</summary>
	ICryptographicInfo Info { get; }
}

/// <summary>What decoding a message found: whether it is signed and encrypted and what the signature and encryption say.</summary>
public interface ICryptographicInfo
{
	bool IsEncrypted { get; }

	bool IsSigned { get; }

	IEncryptionInfo Encryption { get; }

	ISignatureInfo Signature { get; }

	/// <summary>Raised when the information changed (the message was decrypted with a password given later...).</summary>
	event EventHandler StateChanged;
}

/// <summary>What decoding a message found.</summary>
public class CryptographicInfo : ICryptographicInfo
{
	public CryptographicInfo(IEncryptionInfo encryption, ISignatureInfo signature)
	{
		Encryption = encryption ?? EncryptionInfo.NotEncrypted;
		Signature = signature ?? SignatureInfo.NotSigned;
	}

	public bool IsEncrypted => Encryption.IsEncrypted;

	public bool IsSigned => Signature.IsSigned;

	public IEncryptionInfo Encryption { get; private set; }

	public ISignatureInfo Signature { get; private set; }

	public event EventHandler StateChanged;

	/// <summary>Replaces what was found (after decoding again) and tells the listeners.</summary>
	public void Update(IEncryptionInfo encryption, ISignatureInfo signature)
	{
		Encryption = encryption ?? EncryptionInfo.NotEncrypted;
		Signature = signature ?? SignatureInfo.NotSigned;
		StateChanged?.Invoke(this, EventArgs.Empty);
	}
}
