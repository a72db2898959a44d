/*
 * Points the key-server storage at the product's own key directory on its web site.
 */
namespace MailClient.Security.CertificateStorage;

/// <summary>The product's own key directory, on the product's site.</summary>
public class KeybookCertificateStorageService : KeyServerStorageService
{
	public KeybookCertificateStorageService(IHttpClientFactory httpClientFactory, MailClient.Settings.Settings settings)
		: base(httpClientFactory, settings)
	{
	}

	public override string Name => "eM Keybook";

	/// <summary>
	/// The trailing slash keeps "keybook/" in the path when "pks/lookup" and "pks/add" are resolved
	/// against it.
	/// </summary>
	protected override Uri Server => new Uri(BrandingUtils.WebSite + "keybook/");

	protected override string VerificationSender => "keybook@" + Server.Host;
}
