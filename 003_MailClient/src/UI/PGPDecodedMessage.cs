namespace MailClient.UI;

/// <summary>
/// A PGP block of a message's text once decoded: the text it holds, whether it was signed and
/// encrypted, and what its signature and encryption were found to be.
/// </summary>
public class PGPDecodedMessage
{
	public PGPDecodedMessage(string originalBlock)
	{
		OriginalBlock = originalBlock ?? string.Empty;
	}

	/// <summary>The block as it stands in the message (armored).</summary>
	public string OriginalBlock { get; }

	/// <summary>The text of the block once decoded (the signed text, or the decrypted text); null while it is not decrypted.</summary>
	public string DecodedText { get; set; }

	/// <summary>Whether the decoded text is HTML (otherwise plain text).</summary>
	public bool IsHtml { get; set; }

	public bool IsSigned => Signature?.IsSigned == true;

	public bool IsEncrypted => Encryption?.IsEncrypted == true;

	/// <summary>Whether the block was decrypted (true for a block that is only signed).</summary>
	public bool IsDecryptedSuccessfuly => !IsEncrypted || Encryption.EncryptionDecoded;

	/// <summary>What the signature of the block says.</summary>
	public ISignatureInfo Signature { get; set; } = SignatureInfo.NotSigned;

	/// <summary>What the encryption of the block says.</summary>
	public IEncryptionInfo Encryption { get; set; } = EncryptionInfo.NotEncrypted;
}
