/*
 * Decodes an S/MIME message. MimeKit parses the raw message, the user's certificates go into a
 * temporary S/MIME context, and up to four signed or encrypted layers are taken off one by one.
 * What each layer showed is recorded in an EncryptionInfo and a SignatureInfo. When at least one
 * layer came off, the innermost entity is rebuilt into a new mail under the outer header fields.
 * Otherwise the decoded mail is the received one. The envelope, headers and MIME structure members
 * all read from the decoded mail, and OriginalMail keeps the received one.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using MailClient.Mail;
using MailClient.Security;
using MimeKit;
using MimeKit.Cryptography;
using Certificate = MailClient.Security.Certificate;
using IMimePart = MailClient.Mail.IMimePart;
using ContentType = MailClient.Mail.ContentType;

namespace MailClient.UI.Mail;

/// <summary>
/// A message signed and/or encrypted with S/MIME, decoded with the certificates of the user's
/// certificate store: the message reads as its decrypted content, <see cref="OriginalMail"/> is
/// the message as received and <see cref="Info"/> says what the signature and the encryption
/// were found to be. Content that cannot be decrypted (no private key) stays as it was.
/// </summary>
public class SMimeDecoder : ICryptographicDecoder
{
	/// <summary>
	/// The rebuilt message, or the received one when no layer was removed.
	/// </summary>
	private readonly IMail decoded;
	private readonly CryptographicInfo info;

	private SMimeDecoder(IMail originalMail, IMail decodedMail, CryptographicInfo info)
	{
		OriginalMail = originalMail;
		decoded = decodedMail;
		this.info = info;
	}

	public IMail OriginalMail { get; }

	public ICryptographicInfo Info => info;

	public IMailEnvelope Envelope => decoded.Envelope;

	public MailHeaderDictionary Headers => decoded.Headers;

	public IMimePart MimeStructure => decoded.MimeStructure;

	public IEnumerable<Attachment> Attachments => new MailView(this, OriginalMail).Attachments;

	/// <summary>
	/// Returns the attachments the view already holds, as a completed task; nothing is loaded here.
	/// </summary>
	public Task<IReadOnlyList<Attachment>> LoadAttachmentsAsync(MailView view)
		=> Task.FromResult<IReadOnlyList<Attachment>>(view.Attachments.ToList());

	/// <summary>Whether the MIME part is S/MIME (signed or encrypted content, or a signed multipart with an S/MIME signature).</summary>
	public static bool IsSMime(IMimePart part)
	{
		if (part == null)
			return false;
		// The media type is lower-cased so the test ignores case; a null media type becomes empty
		// and the method returns false.
		string mediaType = part.ContentType.MediaType?.ToLowerInvariant() ?? string.Empty;
		if (mediaType is "application/pkcs7-mime" or "application/x-pkcs7-mime")
			return true;
		if (mediaType == "multipart/signed")
		{
			// A missing protocol parameter gives null, which matches neither name, so a
			// multipart/signed part with some other protocol returns false.
			string protocol = part.ContentType.Parameters.TryGetValue("protocol", out string value) ? value?.ToLowerInvariant() : null;
			return protocol is "application/pkcs7-signature" or "application/x-pkcs7-signature";
		}
		return false;
	}

	/// <summary>Decodes the S/MIME message with the certificates of <paramref name="securityManager"/>.</summary>
	public static Task<SMimeDecoder> DecodeAsync(IMail mail, SecurityManager securityManager, CancellationToken cancellationToken = default)
		=> Task.Run(() => Decode(mail, securityManager, cancellationToken), cancellationToken);

	/// <summary>Decodes the S/MIME message with the certificates of <paramref name="securityManager"/>.</summary>
	public static SMimeDecoder Decode(IMail mail, SecurityManager securityManager, CancellationToken cancellationToken = default)
	{
		if (mail == null)
			throw new ArgumentNullException(nameof(mail));

		var encryption = new EncryptionInfo();
		var signature = new SignatureInfo();

		MimeMessage message;
		// The stream is disposed once the message is loaded; the whole MIME tree is parsed up
		// front.
		using (var stream = new MailView(mail).Stream)
			message = MimeMessage.Load(stream, cancellationToken);

		MimeEntity entity = message.Body;
		// The context holds only the certificates imported below and is disposed when the block
		// ends, so every decrypt and verify must happen inside it.
		using (var context = new TemporarySecureMimeContext())
		{
			ImportCertificates(context, securityManager);

			// Signed and encrypted layers can be nested (signed, then encrypted); each is taken off in turn.
			for (int layer = 0; layer < 4 && entity != null; layer++)
			{
				// Cancellation is checked once per layer. Signed inside encrypted inside signed
				// takes three passes, within the loop's limit of four.
				cancellationToken.ThrowIfCancellationRequested();
				if (entity is ApplicationPkcs7Mime pkcs7)
				{
					// IsEncrypted is set before the attempt, so a decryption that fails still
					// reports the message as encrypted.
					if (pkcs7.SecureMimeType == SecureMimeType.EnvelopedData)
					{
						encryption.IsEncrypted = true;
						try
						{
							entity = pkcs7.Decrypt(context, cancellationToken);
							encryption.EncryptionDecoded = true;
						}
						catch (PrivateKeyNotFoundException ex)
						{
							// Breaking leaves entity on the encrypted part. If that part is the
							// body, the received mail is kept. If it sat inside a signed layer,
							// the rebuilt mail carries it still encrypted.
							encryption.Problems.Add("None of your certificates can decrypt the message: " + ex.Message);
							break;
						}
						catch (Exception ex) when (ex is Org.BouncyCastle.Cms.CmsException or FormatException or InvalidOperationException or NotSupportedException)
						{
							encryption.Problems.Add(ex.Message);
							break;
						}
					}
					else if (pkcs7.SecureMimeType is SecureMimeType.SignedData or SecureMimeType.CompressedData)
					{
						try
						{
							// For opaque signed or compressed data, Verify hands back the inner
							// content, which becomes the next layer.
							var signatures = pkcs7.Verify(context, out MimeEntity content, cancellationToken);
							ReadSignatures(signatures, signature, securityManager);
							entity = content;
						}
						catch (Exception ex) when (ex is Org.BouncyCastle.Cms.CmsException or FormatException or InvalidOperationException or NotSupportedException)
						{
							// ReadSignatures never ran here, so IsSigned is set directly: the
							// message is signed but could not be verified.
							signature.IsSigned = true;
							signature.Problems.Add(ex.Message);
							break;
						}
					}
					else
					{
						// Any other S/MIME type ends the loop with entity unchanged.
						break;
					}
				}
				else if (entity is MultipartSigned signed)
				{
					try
					{
						// The signatures are checked against the clear first part. The loop goes
						// on into that part even when verification throws.
						var signatures = signed.Verify(context, cancellationToken);
						ReadSignatures(signatures, signature, securityManager);
					}
					catch (Exception ex) when (ex is Org.BouncyCastle.Cms.CmsException or FormatException or InvalidOperationException or NotSupportedException)
					{
						signature.IsSigned = true;
						signature.Problems.Add(ex.Message);
					}
					// An empty multipart gives null, which ends the loop and keeps the received
					// mail.
					entity = signed.Count > 0 ? signed[0] : null;
				}
				else
				{
					break;
				}
			}
		}

		IMail decodedMail = mail;
		// Reference comparison tells whether any layer was removed; only then is a new mail built.
		if (entity != null && !ReferenceEquals(entity, message.Body))
			decodedMail = Rebuild(message, entity);

		return new SMimeDecoder(mail, decodedMail, new CryptographicInfo(encryption, signature));
	}

	private static void ImportCertificates(TemporarySecureMimeContext context, SecurityManager securityManager)
	{
		if (securityManager == null)
			return;
		foreach (var certificate in securityManager.PersonalCertificates.Concat(securityManager.OtherCertificates))
		{
			var x509 = certificate?.X509Certificate;
			if (x509 == null)
				continue;
			try
			{
				// A certificate with a private key is exported as PKCS#12 with an empty password
				// and imported with the same password, so the context can decrypt with it. Other
				// certificates go in public-only, for verifying.
				if (certificate.HasPrivateKey)
				{
					byte[] pkcs12 = x509.Export(X509ContentType.Pkcs12, string.Empty);
					using var stream = new MemoryStream(pkcs12);
					context.Import(stream, string.Empty);
				}
				else
				{
					context.Import(Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(x509));
				}
			}
			catch (Exception ex) when (ex is System.Security.Cryptography.CryptographicException or IOException or ArgumentException or Org.BouncyCastle.Security.SecurityUtilityException)
			{
				// A certificate whose key cannot be exported is left out; messages for it stay encrypted.
			}
		}
	}

	private static void ReadSignatures(DigitalSignatureCollection signatures, SignatureInfo info, SecurityManager securityManager)
	{
		// With no signatures the info is left untouched, and IsSigned stays as it was.
		if (signatures == null || signatures.Count == 0)
			return;
		info.IsSigned = true;
		bool allValid = true;
		// Thumbprints of the store's certificates, compared without regard to case, decide which
		// signer certificates are new.
		var known = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		if (securityManager != null)
		{
			foreach (var certificate in securityManager.PersonalCertificates.Concat(securityManager.OtherCertificates))
			{
				if (!string.IsNullOrEmpty(certificate?.Thumbprint))
					known.Add(certificate.Thumbprint);
			}
		}

		foreach (var digitalSignature in signatures)
		{
			try
			{
				if (!digitalSignature.Verify())
				{
					allValid = false;
					info.Problems.Add("The signature does not match the content.");
				}
			}
			catch (DigitalSignatureVerifyException ex)
			{
				allValid = false;
				info.Problems.Add(ex.Message);
			}

			var signer = digitalSignature.SignerCertificate;
			// The signer name and address come from the first signer. A later signer replaces them
			// only while the address is still empty.
			if (signer != null && string.IsNullOrEmpty(info.SignerAddress))
			{
				info.SignerAddress = signer.Email;
				info.SignerName = !string.IsNullOrEmpty(signer.Name) ? signer.Name : signer.Email ?? string.Empty;
			}
			// DateTime.MinValue means no date was given; the first dated signature sets the
			// signing time, in local time.
			if (digitalSignature.CreationDate > DateTime.MinValue && info.SigningTime == null)
				info.SigningTime = digitalSignature.CreationDate.ToLocalTime();

			if (signer is SecureMimeDigitalCertificate smime && smime.Certificate != null)
			{
				try
				{
					// Each signer certificate is re-encoded into an X509Certificate2 and listed.
					// Those whose thumbprint the store lacks are listed as new as well.
					var certificate = Certificate.FromX509(new X509Certificate2(smime.Certificate.GetEncoded()));
					info.Certificates.Add(certificate);
					if (!known.Contains(certificate.Thumbprint))
						info.NewCertificates.Add(certificate);
				}
				catch (System.Security.Cryptography.CryptographicException)
				{
					// A certificate that cannot be read is not offered for import.
				}
			}
		}
		// IsValid is true only if every signature verified without a mismatch or an exception.
		info.IsValid = allValid;
	}

	/// <summary>The message with the decoded content: the header fields of the message (not those of its content) and the content.</summary>
	private static IMail Rebuild(MimeMessage message, MimeEntity content)
	{
		var output = new MemoryStream();
		var writer = new StreamWriter(output, new UTF8Encoding(false)) { NewLine = "\r\n" };
		foreach (var header in message.Headers)
		{
			// The outer Content-* fields and MIME-Version describe the S/MIME wrapper. The inner
			// entity writes its own Content-* fields, and MIME-Version is written once below.
			if (header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) || header.Field.Equals("MIME-Version", StringComparison.OrdinalIgnoreCase))
				continue;
			writer.Write(header.Field);
			writer.Write(":");
			// Only the colon is added between the field name and its raw value.
			writer.Write(Encoding.UTF8.GetString(header.RawValue));
		}
		writer.Write("MIME-Version: 1.0\r\n");
		// The flush must come before the content is written, since WriteTo writes to the stream
		// itself and buffered header text would otherwise land after the body.
		writer.Flush();
		var options = FormatOptions.Default.Clone();
		// DOS line endings match the CRLF used for the header lines above.
		options.NewLineFormat = NewLineFormat.Dos;
		content.WriteTo(options, output);
		// The stream is rewound so the parser reads from the first header.
		output.Position = 0;
		return new MailParser(output);
	}
}
