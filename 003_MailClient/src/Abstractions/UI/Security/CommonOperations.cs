using MailClient.Security;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace MailClient.Abstractions.UI.Security;

/// <summary>Certificate and key operations shared by the program's windows.</summary>
public static class CommonOperations
{
	/// <summary>Which certificate files an import offers.</summary>
	public enum CertificateFilter
	{
		/// <summary>Every kind of certificate file.</summary>
		All,
		/// <summary>Files that hold a private key (PKCS #12, armored key pairs).</summary>
		Crypt,
		/// <summary>Public certificates (PEM, DER...).</summary>
		Other,
		/// <summary>OpenPGP keys.</summary>
		PGP,
		/// <summary>Certificates with their private key only.</summary>
		PrivateOnly,
	}

	/// <summary>
	/// Whether the user already has a valid key pair of the same kind (OpenPGP or S/MIME) for an
	/// address of the certificate; <paramref name="duplicitEmail"/> names that address.
	/// </summary>
	public static bool CertificateHasValidDuplicity(SecurityManager securityManager, Certificate certificate, out string duplicitEmail)
	{
		var now = DateTime.Now;
		foreach (var existing in securityManager.PersonalCertificates)
		{
			if (existing.IsPgpCertificate != certificate.IsPgpCertificate || !existing.HasPrivateKey || existing.NotAfter < now || existing.Thumbprint == certificate.Thumbprint)
				continue;
			string? email = existing.Emails.FirstOrDefault(e => certificate.Emails.Contains(e, StringComparer.OrdinalIgnoreCase));
			if (email != null)
			{
				duplicitEmail = email;
				return true;
			}
		}
		duplicitEmail = string.Empty;
		return false;
	}

	/// <summary>
	/// Makes an OpenPGP key pair for the address: an RSA signing master key and an RSA encryption
	/// subkey of the given size, the secret keys protected by the password.
	/// </summary>
	public static Task<Certificate> CreatePGPCertificateAsync(string emailAddress, string userName, string password, int bitSize)
	{
		return Task.Run(() =>
		{
			var random = new SecureRandom();
			var generator = new RsaKeyPairGenerator();
			generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(0x10001), random, bitSize, 12));
			var now = DateTime.UtcNow;
			var master = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, generator.GenerateKeyPair(), now);
			var encryption = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, generator.GenerateKeyPair(), now);

			var masterSubpackets = new PgpSignatureSubpacketGenerator();
			masterSubpackets.SetKeyFlags(false, PgpKeyFlags.CanSign | PgpKeyFlags.CanCertify);
			masterSubpackets.SetPreferredSymmetricAlgorithms(false, new[] { (int)SymmetricKeyAlgorithmTag.Aes256, (int)SymmetricKeyAlgorithmTag.Aes128 });
			masterSubpackets.SetPreferredHashAlgorithms(false, new[] { (int)HashAlgorithmTag.Sha256, (int)HashAlgorithmTag.Sha512 });
			var encryptionSubpackets = new PgpSignatureSubpacketGenerator();
			encryptionSubpackets.SetKeyFlags(false, PgpKeyFlags.CanEncryptCommunications | PgpKeyFlags.CanEncryptStorage);

			string identity = string.IsNullOrWhiteSpace(userName) ? "<" + emailAddress + ">" : userName.Trim() + " <" + emailAddress + ">";
			var ringGenerator = new PgpKeyRingGenerator(PgpSignature.PositiveCertification, master, identity, SymmetricKeyAlgorithmTag.Aes256,
				(password ?? string.Empty).ToCharArray(), true, masterSubpackets.Generate(), null, random);
			ringGenerator.AddSubKey(encryption, encryptionSubpackets.Generate(), null);

			using var data = new MemoryStream();
			ringGenerator.GeneratePublicKeyRing().Encode(data);
			ringGenerator.GenerateSecretKeyRing().Encode(data);
			data.Position = 0;
			return Certificate.ManyFromPGP(data).First();
		});
	}

	/// <summary>
	/// The OpenPGP public keys attached to the message (key files: application/pgp-keys or .asc,
	/// .gpg, .pgp, .key) that the user does not have yet. A file that holds no key is skipped.
	/// </summary>
	public static List<Certificate> GetPGPPublicKeysToImportFromAttachments(SecurityManager securityManager, MailClient.Mail.IMail mail)
	{
		var result = new List<Certificate>();
		foreach (var attachment in mail.Attachments)
		{
			if (!IsAttachmentOfKind(attachment, new[] { "application/pgp-keys" }, new[] { ".asc", ".gpg", ".pgp", ".key" }))
				continue;
			IReadOnlyList<Certificate> certificates;
			try
			{
				using var stream = attachment.ContentStream;
				certificates = Certificate.ManyFromPGP(stream);
			}
			catch (Exception ex) when (ex is IOException or PgpException or InvalidOperationException or ArgumentException)
			{
				continue;
			}
			AddUnknown(securityManager, result, certificates);
		}
		return result;
	}

	/// <summary>
	/// The S/MIME certificates attached to the message (certificate files: application/pkix-cert,
	/// application/x-x509-*-cert or .cer, .crt, .der) that the user does not have yet. A file that
	/// holds no certificate is skipped.
	/// </summary>
	public static List<Certificate> GetSmimePublicKeysToImportFromAttachments(SecurityManager securityManager, MailClient.Mail.IMail mail)
	{
		var result = new List<Certificate>();
		foreach (var attachment in mail.Attachments)
		{
			if (!IsAttachmentOfKind(attachment, new[] { "application/pkix-cert", "application/x-x509-ca-cert", "application/x-x509-user-cert" }, new[] { ".cer", ".crt", ".der" }))
				continue;
			Certificate certificate;
			try
			{
				using var stream = attachment.ContentStream;
				using var data = new MemoryStream();
				stream.CopyTo(data);
				certificate = Certificate.FromX509(new System.Security.Cryptography.X509Certificates.X509Certificate2(data.ToArray()));
			}
			catch (Exception ex) when (ex is IOException or System.Security.Cryptography.CryptographicException or ArgumentException)
			{
				continue;
			}
			AddUnknown(securityManager, result, new[] { certificate });
		}
		return result;
	}

	private static bool IsAttachmentOfKind(MailClient.Mail.Attachment attachment, string[] mimeTypes, string[] extensions)
	{
		string name = attachment.FileName ?? string.Empty;
		return mimeTypes.Contains(attachment.MimeType, StringComparer.OrdinalIgnoreCase)
			|| extensions.Contains(Path.GetExtension(name), StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>Adds the certificates that neither the user's stores nor the list hold yet.</summary>
	private static void AddUnknown(SecurityManager securityManager, List<Certificate> result, IEnumerable<Certificate> certificates)
	{
		foreach (var certificate in certificates)
		{
			bool known = securityManager.PersonalCertificates.Concat(securityManager.OtherCertificates).Concat(result)
				.Any(c => c.Thumbprint == certificate.Thumbprint);
			if (!known)
				result.Add(certificate);
		}
	}

	/// <summary>
	/// A new message that carries the public part of the certificate as an attachment (an armored
	/// OpenPGP key or a PEM certificate), from the user's account of the certificate's address (else
	/// the default account), with the brand and its address at the end of the text. Null when the
	/// certificate has no public key to send.
	/// </summary>
	public static MailClient.Storage.Application.Mail.MailItem? CreateEmailWithPublicKey(Certificate certificate, MailClient.Accounts.AccountManager accountManager,
		SecurityManager securityManager, string brandName, string generalUrl)
	{
		if (!certificate.TryGetPublicKeyArmoredStream(out string contentType, out Stream keyStream))
			return null;
		byte[] key;
		using (keyStream)
		using (var data = new MemoryStream())
		{
			keyStream.CopyTo(data);
			key = data.ToArray();
		}
		if (key.Length == 0)
			return null;

		var account = accountManager.Accounts.OfType<MailClient.Accounts.Mail.MailAccount>()
			.FirstOrDefault(a => certificate.Emails.Contains(a.MailConfiguration.EmailAddress.Address, StringComparer.OrdinalIgnoreCase))
			?? accountManager.DefaultLocalAccount;
		var from = account.MailConfiguration.EmailAddress;
		string address = certificate.Emails.FirstOrDefault() ?? from.Address;
		string fileName = (address.Length > 0 ? address : "publickey") + (certificate.IsPgpCertificate ? ".asc" : ".cer");
		string boundary = "=_" + Guid.NewGuid().ToString("N");
		string subject = MailClient.Resources.UI.Security.PublicKey + " - " + address;

		var text = new System.Text.StringBuilder();
		text.Append("From: ").Append(from.ToString()).Append("\r\n");
		text.Append("Subject: ").Append(subject).Append("\r\n");
		text.Append("Date: ").Append(DateTime.UtcNow.ToString("ddd, dd MMM yyyy HH:mm:ss +0000", System.Globalization.CultureInfo.InvariantCulture)).Append("\r\n");
		text.Append("MIME-Version: 1.0\r\n");
		text.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
		text.Append("--").Append(boundary).Append("\r\n");
		text.Append("Content-Type: text/plain; charset=utf-8\r\n");
		text.Append("Content-Transfer-Encoding: 8bit\r\n\r\n");
		text.Append(MailClient.Resources.UI.Security.PublicKey).Append(": ").Append(address).Append("\r\n\r\n");
		text.Append("-- \r\n").Append(brandName).Append(' ').Append(generalUrl).Append("\r\n");
		text.Append("--").Append(boundary).Append("\r\n");
		text.Append("Content-Type: ").Append(contentType).Append("; name=\"").Append(fileName).Append("\"\r\n");
		text.Append("Content-Disposition: attachment; filename=\"").Append(fileName).Append("\"\r\n");
		text.Append("Content-Transfer-Encoding: 7bit\r\n\r\n");
		text.Append(System.Text.Encoding.ASCII.GetString(key).Replace("\r\n", "\n").Replace("\n", "\r\n"));
		text.Append("\r\n--").Append(boundary).Append("--\r\n");
		return new MailClient.Storage.Application.Mail.MailItem(new MailClient.Mail.MailParser(System.Text.Encoding.UTF8.GetBytes(text.ToString())));
	}

	/// <summary>
	/// The decoded message (null when it needs no decoding). Messages signed or encrypted as a whole
	/// with S/MIME are decoded by the decoder factory; PGP blocks stay in the text, where reading
	/// them asks <paramref name="passphraseSource"/> through <paramref name="interaction"/> (when
	/// <paramref name="interactive"/>) for the key's passphrase.
	/// </summary>
	public static Task<MailClient.UI.Mail.ICryptographicDecoder> CreateDecoderWithCallbacksAsync(MailClient.Mail.IMail mail, SecurityManager securityManager,
		MailClient.UI.Security.PassphraseSource passphraseSource, MailClient.UI.Security.IPassphraseSourceUIInteraction interaction, bool interactive)
	{
		return MailClient.UI.Mail.DecoderFactory.CreateDecoderAsync(mail, securityManager);
	}

	/// <summary>
	/// The public key of the certificate as a part to attach to a message (armored for OpenPGP,
	/// PEM for S/MIME), named after the address; null when the certificate has no public key to give.
	/// </summary>
	public static MailClient.Mail.IMimePart? InsertPublicKey(Certificate certificate, string emailAddress, SecurityManager securityManager)
	{
		if (!certificate.TryGetPublicKeyArmoredStream(out string contentType, out Stream stream))
			return null;
		string fileName = (string.IsNullOrEmpty(emailAddress) ? certificate.Thumbprint : emailAddress) + (certificate.IsPgpCertificate ? ".asc" : ".pem");
		return new MailClient.Mail.MailComposer.MimePart(stream)
		{
			MediaType = contentType,
			Name = fileName,
			ContentDisposition = new MailClient.Mail.ContentDisposition(MailClient.Mail.ContentDisposition.Attachment) { FileName = fileName },
		};
	}

	/// <summary>
	/// Decodes one inline (armored) PGP block of a message's text: a clear-signed text is checked, an
	/// encrypted or signed message is decrypted with a private key of the store (its passphrase asked
	/// through <paramref name="passphraseNeeded"/>, every try reported to <paramref name="passphraseValidated"/>)
	/// and its signature checked against the keys of the store. The signer is expected to be the sender
	/// and to have signed before the message was sent.
	/// </summary>
	public static async Task<MailClient.UI.PGPDecodedMessage> DecodeMessageAsync(string armoredBlock,
		Func<MailClient.UI.Security.PassphraseRequestEventArgs, Task> passphraseNeeded,
		EventHandler<MailClient.UI.Security.PassphraseValidatedEventArgs> passphraseValidated,
		DateTime originationDate, MailClient.Mail.MailAddress? from, System.Text.Encoding encoding, SecurityManager securityManager)
	{
		var result = new MailClient.UI.PGPDecodedMessage(armoredBlock);
		var signature = new MailClient.UI.SignatureInfo();
		var encryption = new MailClient.UI.EncryptionInfo();
		result.Signature = signature;
		result.Encryption = encryption;

		try
		{
			using var armored = new ArmoredInputStream(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(armoredBlock ?? string.Empty)));
			if (armored.IsClearText())
			{
				// Clear-signed: the text up to the signature, checked with its line ends made CRLF
				// and the white space at the line ends dropped (RFC 4880, 7.1).
				var text = new MemoryStream();
				int ch;
				while ((ch = armored.ReadByte()) >= 0 && armored.IsClearText())
					text.WriteByte((byte)ch);
				byte[] signedBytes = CanonicalizeClearText(text.ToArray());
				var signatures = new PgpObjectFactory(armored).NextPgpObject() as PgpSignatureList;
				result.DecodedText = encoding.GetString(signedBytes);
				if (signatures != null && signatures.Count > 0)
					CheckSignature(signatures[0], null, signedBytes, originationDate, from, signature, securityManager);
			}
			else
			{
				byte[]? content = await DecodePgpObjectsAsync(new PgpObjectFactory(armored), passphraseNeeded, passphraseValidated,
					originationDate, from, signature, encryption, securityManager).ConfigureAwait(true);
				if (content != null)
					result.DecodedText = encoding.GetString(content);
			}
		}
		catch (Exception ex) when (ex is PgpException or IOException or ArgumentException)
		{
			(encryption.IsEncrypted ? encryption.Problems : signature.Problems).Add(ex.Message);
		}

		if (result.DecodedText != null)
		{
			string start = result.DecodedText.TrimStart();
			result.IsHtml = start.StartsWith("<!DOCTYPE html", StringComparison.OrdinalIgnoreCase) || start.StartsWith("<html", StringComparison.OrdinalIgnoreCase);
		}
		return result;
	}

	private static async Task<byte[]?> DecodePgpObjectsAsync(PgpObjectFactory factory,
		Func<MailClient.UI.Security.PassphraseRequestEventArgs, Task> passphraseNeeded,
		EventHandler<MailClient.UI.Security.PassphraseValidatedEventArgs> passphraseValidated,
		DateTime originationDate, MailClient.Mail.MailAddress? from, MailClient.UI.SignatureInfo signature, MailClient.UI.EncryptionInfo encryption,
		SecurityManager securityManager)
	{
		PgpOnePassSignature? onePass = null;
		byte[]? content = null;
		PgpObject pgpObject;
		while ((pgpObject = factory.NextPgpObject()) != null)
		{
			switch (pgpObject)
			{
				case PgpEncryptedDataList encryptedList:
					encryption.IsEncrypted = true;
					Stream? clear = await DecryptAsync(encryptedList, passphraseNeeded, passphraseValidated, encryption, securityManager).ConfigureAwait(true);
					if (clear == null)
						return null;
					factory = new PgpObjectFactory(clear);
					break;
				case PgpCompressedData compressed:
					factory = new PgpObjectFactory(compressed.GetDataStream());
					break;
				case PgpOnePassSignatureList onePassList when onePassList.Count > 0:
					onePass = onePassList[0];
					break;
				case PgpLiteralData literal:
					using (var data = new MemoryStream())
					{
						literal.GetInputStream().CopyTo(data);
						content = data.ToArray();
					}
					break;
				case PgpSignatureList signatures when signatures.Count > 0 && content != null:
					CheckSignature(signatures[0], onePass, content, originationDate, from, signature, securityManager);
					break;
			}
		}
		return content;
	}

	private static async Task<Stream?> DecryptAsync(PgpEncryptedDataList encryptedList,
		Func<MailClient.UI.Security.PassphraseRequestEventArgs, Task> passphraseNeeded,
		EventHandler<MailClient.UI.Security.PassphraseValidatedEventArgs> passphraseValidated,
		MailClient.UI.EncryptionInfo encryption, SecurityManager securityManager)
	{
		foreach (var encrypted in encryptedList.GetEncryptedDataObjects().OfType<PgpPublicKeyEncryptedData>())
		{
			var certificate = securityManager.FindPgpCertificateByKeyId(encrypted.KeyId, MailClient.UI.Controls.ControlMessageDetail.PgpCertificateFindOptions.PrivateKeysAndWithEmail);
			PgpSecretKey? secretKey = certificate?.SecretKeyRing?.GetSecretKey(encrypted.KeyId);
			if (certificate == null || secretKey == null)
				continue;

			encryption.DecryptionCertificate = certificate;
			bool retry = false;
			while (true)
			{
				var request = new MailClient.UI.Security.PassphraseRequestEventArgs(certificate.Subject, encrypted.KeyId, retry);
				await passphraseNeeded(request).ConfigureAwait(true);
				if (request.Cancel)
				{
					encryption.EncryptionCertificatePasswordNeeded = true;
					return null;
				}

				PgpPrivateKey privateKey;
				try
				{
					privateKey = secretKey.ExtractPrivateKey((request.Passphrase ?? string.Empty).ToCharArray());
				}
				catch (PgpException)
				{
					passphraseValidated?.Invoke(null, new MailClient.UI.Security.PassphraseValidatedEventArgs(encrypted.KeyId, request.Passphrase ?? string.Empty, false));
					retry = true;
					continue;
				}
				passphraseValidated?.Invoke(null, new MailClient.UI.Security.PassphraseValidatedEventArgs(encrypted.KeyId, request.Passphrase ?? string.Empty, true));

				Stream clear = encrypted.GetDataStream(privateKey);
				encryption.Algorithm = encrypted.GetSymmetricAlgorithm(privateKey).ToString();
				encryption.EncryptionDecoded = true;
				return clear;
			}
		}
		return null;
	}

	private static void CheckSignature(PgpSignature pgpSignature, PgpOnePassSignature? onePass, byte[] content, DateTime originationDate,
		MailClient.Mail.MailAddress? from, MailClient.UI.SignatureInfo signature, SecurityManager securityManager)
	{
		signature.IsSigned = true;
		signature.SigningTime = pgpSignature.CreationTime;
		var certificate = securityManager.FindPgpCertificateByKeyId(pgpSignature.KeyId, MailClient.UI.Controls.ControlMessageDetail.PgpCertificateFindOptions.PrivateKeysAndWithEmail);
		PgpPublicKey? publicKey = certificate?.PublicKeyRing?.GetPublicKey(pgpSignature.KeyId);
		if (certificate == null || publicKey == null)
		{
			signature.Problems.Add($"Unknown key {pgpSignature.KeyId:X16}");
			return;
		}

		signature.Certificates.Add(certificate);
		signature.SignerName = certificate.FriendlyName;
		signature.SignerAddress = certificate.Emails.FirstOrDefault() ?? string.Empty;

		bool valid;
		if (onePass != null)
		{
			onePass.InitVerify(publicKey);
			onePass.Update(content);
			valid = onePass.Verify(pgpSignature);
		}
		else
		{
			pgpSignature.InitVerify(publicKey);
			pgpSignature.Update(content);
			valid = pgpSignature.Verify();
		}

		if (!valid)
			signature.Problems.Add("The signature does not match the text.");
		if (from != null && !certificate.Emails.Any(e => string.Equals(e, from.Address, StringComparison.OrdinalIgnoreCase)))
			signature.Problems.Add($"The signer is not the sender {from.Address}.");
		if (originationDate != default && pgpSignature.CreationTime.ToUniversalTime() > originationDate.ToUniversalTime().AddMinutes(10))
			signature.Problems.Add("The text was signed after the message was sent.");
		signature.IsValid = valid && signature.Problems.Count == 0;
	}

	private static byte[] CanonicalizeClearText(byte[] text)
	{
		var lines = System.Text.Encoding.UTF8.GetString(text).Replace("\r\n", "\n").Split('\n').ToList();
		// The armour puts a line end before the signature, which is no part of the text.
		if (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
			lines.RemoveAt(lines.Count - 1);
		return System.Text.Encoding.UTF8.GetBytes(string.Join("\r\n", lines.Select(l => l.TrimEnd(' ', '\t'))));
	}
}
