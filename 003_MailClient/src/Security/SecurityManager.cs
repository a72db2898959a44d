using System.Security.Cryptography.X509Certificates;
using MailClient.Common.UI.Controls;
using MailClient.Mail;
using MailClient.Storage.Data;
using MailClient.UI;
using MailClient.UI.Controls.ControlMessageDetail;

namespace MailClient.Security;

/// <summary>
/// The certificates used for signing and encrypting mail: the user's own (with private keys),
/// those of others, and the personal certificates of the system store. The program's own are kept
/// as files in the Certificates folder of the profile; private keys are written encrypted with the
/// master password.
/// </summary>
public class SecurityManager
{
	private readonly string directory;
	private readonly IMasterPasswordManager masterPasswordManager;
	private readonly List<Certificate> personal = new List<Certificate>();
	private readonly List<Certificate> others = new List<Certificate>();
	private readonly object sync = new object();
	private List<Certificate>? systemPersonal;

	public SecurityManager(DataStore dataStore, IMasterPasswordManager masterPasswordManager)
	{
		this.masterPasswordManager = masterPasswordManager;
		directory = Path.Combine(dataStore.Location, "Certificates");
		Load();
		Current = this;
	}

	/// <summary>The security manager of the running program (the last one made).</summary>
	public static SecurityManager? Current { get; private set; }

	/// <summary>Certificates were added or removed.</summary>
	public event EventHandler? CertificatesUpdated;

	public IReadOnlyList<Certificate> PersonalCertificates
	{
		get
		{
			lock (sync)
				return personal.ToList();
		}
	}

	public IReadOnlyList<Certificate> OtherCertificates
	{
		get
		{
			lock (sync)
				return others.ToList();
		}
	}

	/// <summary>The certificates with private keys in the user's system certificate store.</summary>
	public IReadOnlyList<Certificate> SystemPersonalCertificates
	{
		get
		{
			lock (sync)
			{
				if (systemPersonal == null)
				{
					systemPersonal = new List<Certificate>();
					try
					{
						using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
						store.Open(OpenFlags.ReadOnly);
						foreach (var certificate in store.Certificates)
						{
							if (certificate.HasPrivateKey)
								systemPersonal.Add(Certificate.FromX509(certificate));
						}
					}
					catch (System.Security.Cryptography.CryptographicException)
					{
					}
				}
				return systemPersonal.ToList();
			}
		}
	}

	private IEnumerable<Certificate> All => PersonalCertificates.Concat(SystemPersonalCertificates).Concat(OtherCertificates);

	/// <summary>Adds a certificate (replacing one with the same thumbprint) and keeps it.</summary>
	public void AddCertificate(Certificate certificate)
	{
		lock (sync)
		{
			personal.RemoveAll(c => c.Thumbprint == certificate.Thumbprint);
			others.RemoveAll(c => c.Thumbprint == certificate.Thumbprint);
			(certificate.HasPrivateKey ? personal : others).Add(certificate);
		}
		Save(certificate);
		CertificatesUpdated?.Invoke(this, EventArgs.Empty);
	}

	public void RemoveCertificate(Certificate certificate)
	{
		bool removed;
		lock (sync)
			removed = personal.Remove(certificate) | others.Remove(certificate);
		if (!removed)
			return;
		foreach (var file in Directory.Exists(directory) ? Directory.GetFiles(directory, certificate.Thumbprint + ".*") : Array.Empty<string>())
			File.Delete(file);
		CertificatesUpdated?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>The certificates for an address, the user's own first.</summary>
	public IEnumerable<Certificate> FindCertificatesByEmail(MailAddress address, CertificateFindType? type = null)
	{
		return All.Where(c => c.Emails.Any(e => string.Equals(e, address.Address, StringComparison.OrdinalIgnoreCase))).ToList();
	}

	/// <summary>A certificate for the address that is valid at the time, the latest expiring first; null when there is none.</summary>
	public Certificate? TryFindCertificateByEmail(MailAddress address, CertificateValidationOptions validationOptions, CertificateFindType findType, CertificateUseIntent useIntent, DateTime time)
	{
		return FindCertificatesByEmail(address, findType)
			.Where(c => c.NotBefore <= time && time <= c.NotAfter)
			.OrderByDescending(c => c.NotAfter)
			.FirstOrDefault();
	}

	/// <summary>Every certificate for the address that is valid at the time and fits the use (signing needs the private key), the latest expiring first.</summary>
	public IEnumerable<Certificate> TryFindCertificatesByEmail(MailAddress address, CertificateValidationOptions validationOptions, CertificateFindType findType, CertificateUseIntent useIntent, DateTime time)
	{
		return FindCertificatesByEmail(address, findType)
			.Where(c => c.NotBefore <= time && time <= c.NotAfter)
			.Where(c => useIntent != CertificateUseIntent.Signing || c.HasPrivateKey)
			.OrderByDescending(c => c.NotAfter)
			.ToList();
	}

	/// <summary>The PGP certificate with the key id (that of the master key or of a subkey).</summary>
	public Certificate? FindPgpCertificateByKeyId(long keyId, PgpCertificateFindOptions options)
	{
		return All.Where(c => c.IsPgpCertificate).FirstOrDefault(c => c.KeyId == keyId || c.PublicKeyRing!.GetPublicKey(keyId) != null);
	}

	private void Load()
	{
		if (!Directory.Exists(directory))
			return;
		foreach (var file in Directory.GetFiles(directory))
		{
			try
			{
				switch (Path.GetExtension(file).ToLowerInvariant())
				{
					case ".cer":
						others.Add(Certificate.FromX509(new X509Certificate2(File.ReadAllBytes(file))));
						break;
					case ".pfx":
						byte[] pfx = Convert.FromBase64String(masterPasswordManager.Decrypt(File.ReadAllText(file)));
						personal.Add(Certificate.FromX509(new X509Certificate2(pfx, string.Empty, Certificate.CERTIFICATE_FLAGS)));
						break;
					case ".asc":
					case ".pgp":
						using (var stream = File.OpenRead(file))
						{
							foreach (var certificate in Certificate.ManyFromPGP(stream))
								(certificate.HasPrivateKey ? personal : others).Add(certificate);
						}
						break;
				}
			}
			catch (Exception ex) when (ex is IOException or FormatException or System.Security.Cryptography.CryptographicException or Org.BouncyCastle.Bcpg.OpenPgp.PgpException)
			{
				Logging.Log.WriteLine("Certificate " + file + " could not be read: " + ex.Message);
			}
		}
	}

	private void Save(Certificate certificate)
	{
		Directory.CreateDirectory(directory);
		string basePath = Path.Combine(directory, certificate.Thumbprint);
		if (certificate.IsPgpCertificate)
		{
			File.WriteAllBytes(basePath + ".pgp", certificate.GetRawData());
		}
		else if (certificate.HasPrivateKey)
		{
			byte[] pfx = certificate.X509Certificate!.Export(X509ContentType.Pkcs12, string.Empty);
			File.WriteAllText(basePath + ".pfx", masterPasswordManager.Encrypt(Convert.ToBase64String(pfx)));
		}
		else
		{
			File.WriteAllBytes(basePath + ".cer", certificate.GetRawData());
		}
	}
}
