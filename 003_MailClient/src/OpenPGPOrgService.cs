/*
 * Points the key server storage at keys.openpgp.org by giving its display name, server address and
 * verification mail sender; the base class supplies the rest.
 */
using MailClient.Security.CertificateStorage;

namespace MailClient;

/// <summary>The public key server keys.openpgp.org.</summary>
public class OpenPGPOrgService : KeyServerStorageService
{
	public OpenPGPOrgService(IHttpClientFactory httpClientFactory, MailClient.Settings.Settings settings)
		: base(httpClientFactory, settings)
	{
	}

	public override string Name => "keys.openpgp.org";

	protected override Uri Server { get; } = new Uri("https://keys.openpgp.org/");

	protected override string VerificationSender => "keyserver@keys.openpgp.org";
}
