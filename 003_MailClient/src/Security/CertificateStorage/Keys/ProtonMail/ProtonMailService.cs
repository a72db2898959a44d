/*
 * Searches the service's key server over HKP; this service only looks keys up and cannot store
 * them.
 */
using MailClient.UI;

namespace MailClient.Security.CertificateStorage.Keys.ProtonMail;

/// <summary>The public keys of Proton Mail addresses, looked up on Proton's key server.</summary>
public class ProtonMailService : ICertificateLookupService
{
	private static readonly Uri Server = new Uri("https://api.protonmail.ch/");

	private readonly IHttpClientFactory httpClientFactory;
	private readonly MailClient.Settings.Settings settings;

	public ProtonMailService(IHttpClientFactory httpClientFactory, MailClient.Settings.Settings settings)
	{
		this.httpClientFactory = httpClientFactory;
		this.settings = settings;
	}

	public string Name => "Proton Mail";

	/// <summary>
	/// The setting key begins with Name, and the service counts as enabled when the setting is
	/// unset.
	/// </summary>
	public bool IsEnabled => settings.GetDynamicKeyBoolValue(Name + ".Enabled", true);

	/// <summary>
	/// A new "configured" client is requested for each search.
	/// </summary>
	public Task<List<LookupCertificate>> SearchForCertificatesAsync(string emailAddress, CancellationToken cancellationToken)
		=> KeyServerLookup.SearchAsync(httpClientFactory.CreateClient("configured"), Server, emailAddress, cancellationToken);
}
