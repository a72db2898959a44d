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
}
