using System.Windows.Forms;

namespace MailClient.UI;

/// <summary>
/// Shows what the digital signature of a message (or of a PGP block) says: whether it is valid,
/// who signed and when, the problems found and the signers' certificates, which can be added to
/// the user's certificates.
/// </summary>
public class FormSignatureInfo : CryptoInfoFormBase
{
	/// <summary>The signature of a message decoded as a whole.</summary>
	public FormSignatureInfo(ISignatureInfo signature)
		: this(signature, null)
	{
	}

	/// <summary>The signature of a PGP block of a message from <paramref name="senderAddress"/>.</summary>
	public FormSignatureInfo(PGPDecodedMessage message, string senderAddress)
		: this(message?.Signature, senderAddress)
	{
	}

	private FormSignatureInfo(ISignatureInfo signature, string senderAddress)
		: base("Digital signature")
	{
		signature ??= SignatureInfo.NotSigned;
		var problems = signature.Problems?.ToList() ?? new List<string>();
		// A signature by another address than the sender's does not vouch for the sender.
		if (!string.IsNullOrEmpty(senderAddress) && !string.IsNullOrEmpty(signature.SignerAddress)
			&& !string.Equals(senderAddress, signature.SignerAddress, StringComparison.OrdinalIgnoreCase))
		{
			problems.Add("The message was signed by " + signature.SignerAddress + ", not by the sender " + senderAddress + ".");
		}

		bool good = signature.IsSigned && signature.IsValid && problems.Count == 0;
		SetHeadline(!signature.IsSigned ? "The message is not signed."
			: good ? "The signature is valid."
			: "The signature has problems.", good);
		AddDetail("Signed by", signature.SignerName);
		AddDetail("Address", signature.SignerAddress);
		AddDetail("Signed on", signature.SigningTime);
		AddProblems(problems);
		SetCertificates(signature.Certificates);

		var newCertificates = signature.NewCertificates?.ToList() ?? new List<MailClient.Security.Certificate>();
		if (newCertificates.Count > 0)
		{
			var import = new Button { Text = "Add to my certificates", AutoSize = true };
			import.Click += (s, e) =>
			{
				MailClient.UI.Security.CommonOperations.AddCertificateFromSignatureToStore(signature, this);
				import.Enabled = false;
			};
			Buttons.Controls.Add(import);
		}
	}
}
