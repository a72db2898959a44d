using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;

namespace MailClient.Security;

/// <summary>
/// A certificate for signing and encrypting mail: an X.509 (S/MIME) certificate or an OpenPGP key
/// ring, with the addresses it is for and what the key servers know of it.
/// </summary>
public class Certificate
{
	/// <summary>How X.509 certificates with private keys are imported.</summary>
	public const X509KeyStorageFlags CERTIFICATE_FLAGS = X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet;

	private Certificate(X509Certificate2 certificate)
	{
		X509Certificate = certificate;
		Thumbprint = certificate.Thumbprint;
		Subject = certificate.Subject;
		FriendlyName = string.IsNullOrEmpty(certificate.FriendlyName) ? certificate.GetNameInfo(X509NameType.SimpleName, false) : certificate.FriendlyName;
		IssuerSubjectName = certificate.Issuer;
		NotBefore = certificate.NotBefore;
		NotAfter = certificate.NotAfter;
		HasPrivateKey = certificate.HasPrivateKey;
		var emails = new List<string>();
		string email = certificate.GetNameInfo(X509NameType.EmailName, false);
		if (!string.IsNullOrEmpty(email))
			emails.Add(email);
		Emails = emails;
	}

	private Certificate(PgpPublicKeyRing publicKeyRing, PgpSecretKeyRing? secretKeyRing)
	{
		PublicKeyRing = publicKeyRing;
		SecretKeyRing = secretKeyRing;
		var master = publicKeyRing.GetPublicKey();
		IsPgpCertificate = true;
		KeyId = master.KeyId;
		Thumbprint = BitConverter.ToString(master.GetFingerprint()).Replace("-", string.Empty);
		var userIds = master.GetUserIds().OfType<string>().ToList();
		Subject = userIds.FirstOrDefault() ?? string.Empty;
		FriendlyName = Subject;
		IssuerSubjectName = Subject;
		NotBefore = master.CreationTime;
		long validSeconds = master.GetValidSeconds();
		NotAfter = validSeconds > 0 ? master.CreationTime.AddSeconds(validSeconds) : DateTime.MaxValue;
		HasPrivateKey = secretKeyRing != null;
		Emails = userIds.Select(EmailOfUserId).Where(e => e != null).Select(e => e!).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
	}

	public X509Certificate2? X509Certificate { get; }

	public PgpPublicKeyRing? PublicKeyRing { get; }

	public PgpSecretKeyRing? SecretKeyRing { get; }

	public bool IsPgpCertificate { get; }

	/// <summary>The key id of a PGP key (0 for X.509).</summary>
	public long KeyId { get; }

	public string Thumbprint { get; }

	public string Subject { get; }

	public string FriendlyName { get; }

	public string IssuerSubjectName { get; }

	public DateTime NotBefore { get; }

	public DateTime NotAfter { get; }

	public bool HasPrivateKey { get; }

	/// <summary>
	/// Whether the certificate may sign other certificates (a certificate authority): an X.509
	/// certificate whose basic constraints say so, or whose key usage allows certificate signing;
	/// a PGP key that may certify keys.
	/// </summary>
	public bool CanSignCertificates
	{
		get
		{
			if (X509Certificate != null)
			{
				foreach (var extension in X509Certificate.Extensions)
				{
					if (extension is X509BasicConstraintsExtension constraints && constraints.CertificateAuthority)
						return true;
					if (extension is X509KeyUsageExtension usage && (usage.KeyUsages & X509KeyUsageFlags.KeyCertSign) != 0)
						return true;
				}
				return false;
			}
			return PublicKeyRing != null && PublicKeyRing.GetPublicKey().IsMasterKey;
		}
	}

	public IReadOnlyList<string> Emails { get; }

	/// <summary>The password of the private key, encrypted with the master password.</summary>
	public string EncryptedPassword { get; set; } = string.Empty;

	/// <summary>When the public key was uploaded to the key server.</summary>
	public DateTime UploadedToKeybook { get; set; }

	/// <summary>When the key server confirmed the upload.</summary>
	public DateTime VerifiedInKeybook { get; set; }

	/// <summary>The armored public key of a PGP certificate.</summary>
	public Stream? PgpData
	{
		get
		{
			if (PublicKeyRing == null)
				return null;
			return new MemoryStream(Armor(PublicKeyRing.GetEncoded()));
		}
	}

	/// <summary>The binary data of the certificate (the secret ring with a PGP private key).</summary>
	public byte[] GetRawData()
	{
		if (X509Certificate != null)
			return X509Certificate.RawData;
		return SecretKeyRing != null ? SecretKeyRing.GetEncoded() : PublicKeyRing!.GetEncoded();
	}

	/// <summary>The public key, armored (PGP) or PEM-encoded (X.509), with the name of its kind.</summary>
	public bool TryGetPublicKeyArmoredStream(out string contentType, out Stream stream)
	{
		if (PublicKeyRing != null)
		{
			contentType = "application/pgp-keys";
			stream = new MemoryStream(Armor(PublicKeyRing.GetEncoded()));
			return true;
		}
		if (X509Certificate != null)
		{
			contentType = "application/x-x509-ca-cert";
			string pem = "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(X509Certificate.RawData, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n";
			stream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(pem));
			return true;
		}
		contentType = string.Empty;
		stream = Stream.Null;
		return false;
	}

	public static Certificate FromX509(X509Certificate2 certificate) => new Certificate(certificate);

	/// <summary>The certificates of the key rings in an OpenPGP file (armored or binary).</summary>
	public static IReadOnlyList<Certificate> ManyFromPGP(Stream stream)
	{
		var publicRings = new List<PgpPublicKeyRing>();
		var secretRings = new List<PgpSecretKeyRing>();
		var factory = new PgpObjectFactory(PgpUtilities.GetDecoderStream(stream));
		object? pgpObject;
		while ((pgpObject = factory.NextPgpObject()) != null)
		{
			if (pgpObject is PgpPublicKeyRing publicRing)
				publicRings.Add(publicRing);
			else if (pgpObject is PgpSecretKeyRing secretRing)
				secretRings.Add(secretRing);
		}
		var result = new List<Certificate>();
		foreach (var secretRing in secretRings)
		{
			var publicKeys = secretRing.GetPublicKeys().OfType<PgpPublicKey>().ToList();
			var publicRing = publicRings.FirstOrDefault(r => r.GetPublicKey().KeyId == secretRing.GetPublicKey().KeyId)
				?? new PgpPublicKeyRing(publicKeys.SelectMany(k => k.GetEncoded()).ToArray());
			result.Add(new Certificate(publicRing, secretRing));
		}
		foreach (var publicRing in publicRings)
		{
			if (!result.Any(c => c.KeyId == publicRing.GetPublicKey().KeyId))
				result.Add(new Certificate(publicRing, null));
		}
		return result;
	}

	public static Certificate SingleFromPGP(byte[] data)
	{
		using var stream = new MemoryStream(data);
		return ManyFromPGP(stream).First();
	}

	private static byte[] Armor(byte[] data)
	{
		using var output = new MemoryStream();
		using (var armored = new ArmoredOutputStream(output))
			armored.Write(data, 0, data.Length);
		return output.ToArray();
	}

	private static string? EmailOfUserId(string userId)
	{
		int start = userId.LastIndexOf('<');
		int end = userId.LastIndexOf('>');
		if (start >= 0 && end > start)
			return userId.Substring(start + 1, end - start - 1);
		return userId.Contains('@') ? userId.Trim() : null;
	}

	public override string ToString() => FriendlyName;
}
