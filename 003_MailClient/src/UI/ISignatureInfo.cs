using MailClient.Security;

namespace MailClient.UI;

/// <summary>What the digital signature of a message (or of a signed block) says.</summary>
public interface ISignatureInfo
{
	/// <summary>Whether the content is signed at all.</summary>
	bool IsSigned { get; }

	/// <summary>Whether every signature checked out (the content is unchanged and the signer is trusted).</summary>
	bool IsValid { get; }

	/// <summary>Who signed (a name, or the address when there is no name).</summary>
	string SignerName { get; }

	/// <summary>The address of the signer, or null when the signature does not name one.</summary>
	string SignerAddress { get; }

	/// <summary>When the content was signed, or null when the signature does not say.</summary>
	DateTime? SigningTime { get; }

	/// <summary>What is wrong with the signature (empty when it is valid).</summary>
	IReadOnlyList<string> Problems { get; }

	/// <summary>The certificates of the signers.</summary>
	IEnumerable<Certificate> Certificates { get; }

	/// <summary>The certificates of the signers that are not in the user's certificate store yet.</summary>
	IEnumerable<Certificate> NewCertificates { get; }
}

/// <summary>The digital signature of a message as a decoder found it.</summary>
public class SignatureInfo : ISignatureInfo
{
	/// <summary>The information of content that is not signed.</summary>
	public static SignatureInfo NotSigned => new SignatureInfo();

	public bool IsSigned { get; set; }

	public bool IsValid { get; set; }

	public string SignerName { get; set; } = string.Empty;

	public string SignerAddress { get; set; }

	public DateTime? SigningTime { get; set; }

	public List<string> Problems { get; } = new List<string>();

	IReadOnlyList<string> ISignatureInfo.Problems => Problems;

	public List<Certificate> Certificates { get; } = new List<Certificate>();

	IEnumerable<Certificate> ISignatureInfo.Certificates => Certificates;

	public List<Certificate> NewCertificates { get; } = new List<Certificate>();

	IEnumerable<Certificate> ISignatureInfo.NewCertificates => NewCertificates;
}
