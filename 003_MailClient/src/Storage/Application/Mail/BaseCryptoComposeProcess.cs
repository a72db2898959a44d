using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Mail;
using MailClient.Security;
using MailClient.UI;
using MailClient.Security.CertificateStorage;
using MailClient.UI.Forms;

namespace MailClient.Storage.Application.Mail;

/// <summary>
/// Signs and encrypts the messages of a compose window, with PGP or S/MIME as the preset of the
/// sending address asks, looking up the recipients' certificates through the lookup services.
/// </summary>
public class BaseCryptoComposeProcess
{
	public BaseCryptoComposeProcess(PgpComposeProcess pgpComposeProcess, SmimeComposeProcess smimeComposeProcess, IWin32Window owner,
		CryptoComposeProcessUIInteraction interaction, SecurityManager securityManager, IEnumerable<ICertificateLookupService> certificateLookupServices)
	{
		PgpComposeProcess = pgpComposeProcess;
		SmimeComposeProcess = smimeComposeProcess;
		Owner = owner;
		Interaction = interaction;
		SecurityManager = securityManager;
		CertificateLookupServices = certificateLookupServices;
	}

	public PgpComposeProcess PgpComposeProcess { get; }

	public SmimeComposeProcess SmimeComposeProcess { get; }

	public IWin32Window Owner { get; }

	public CryptoComposeProcessUIInteraction Interaction { get; }

	public SecurityManager SecurityManager { get; }

	public IEnumerable<ICertificateLookupService> CertificateLookupServices { get; }

	/// <summary>
	/// Looks up an encryption certificate for every recipient of the envelope (To, CC, Bcc) and keeps
	/// what was found in <paramref name="status"/> under the address, locking on it while writing, as
	/// the compose window locks on it while composing.
	/// </summary>
	public System.Threading.Tasks.Task CheckCertificateStatusAsync(IMailEnvelope envelope, Dictionary<string, CertificateStatus> status, CancellationToken cancellationToken, bool interactive)
	{
		List<MailAddress> recipients = new[] { envelope.To, envelope.CC, envelope.Bcc }
			.Where(c => c != null)
			.SelectMany(c => c)
			.Where(a => a != null && !string.IsNullOrEmpty(a.Address))
			.ToList();
		return System.Threading.Tasks.Task.Run(() =>
		{
			foreach (MailAddress address in recipients)
			{
				cancellationToken.ThrowIfCancellationRequested();
				Certificate? certificate = SecurityManager.TryFindCertificateByEmail(address,
					CertificateValidationOptions.ValidNow | CertificateValidationOptions.AllowDatabaseLookup,
					CertificateFindType.Email, CertificateUseIntent.Encryption, DateTime.UtcNow);
				lock (status)
				{
					status[address.Address] = new CertificateStatus(certificate);
				}
			}
		}, cancellationToken);
	}

	/// <summary>
	/// The messages to store or send for one composed mail. A mail neither signed nor encrypted goes
	/// out as composed. This edition has no signing or encryption engine, so a request for either
	/// fails with an <see cref="MailClient.Storage.Application.OperationException"/> rather than sending the mail unprotected.
	/// </summary>
	public IEnumerable<MailItem> ComposeEncryptedSignedMailItems(MailItem mail, IMimePart content, bool failSafe, bool draft, bool sign, bool encrypt,
		MailClient.UI.Mail.Composing.PgpFormatType pgpFormat, SigningEncryptionPreset preset, Dictionary<string, CertificateStatus> certificatesStatus)
	{
		if (!sign && !encrypt)
		{
			return new[] { mail };
		}
		throw new MailClient.Storage.Application.OperationException("Signing and encryption are not available.");
	}
}
