namespace MailClient.Branding.ZaltaVex_Desktop_Client;

/// <summary>
/// Where this brand's licences are managed: the licensing API (MAILCLIENT_LICENSING_URL, else the
/// product's site) and the public key its answers are verified with (MAILCLIENT_LICENSING_PUBLIC_KEY,
/// RSA key XML; there is no default, so without it no answer can be verified).
/// </summary>
public static class Branding
{
	public static string ZaltavexLicensingUrl
	{
		get
		{
			string? configured = Environment.GetEnvironmentVariable("MAILCLIENT_LICENSING_URL");
			return string.IsNullOrWhiteSpace(configured) ? BrandingUtils.WebSite + "license-api/client-licenses" : configured!;
		}
	}

	public static string ZaltavexServerPublicKey
	{
		get
		{
			string? configured = Environment.GetEnvironmentVariable("MAILCLIENT_LICENSING_PUBLIC_KEY");
			return string.IsNullOrWhiteSpace(configured)
				? throw new InvalidOperationException("The public key of the licensing server is not configured (MAILCLIENT_LICENSING_PUBLIC_KEY).")
				: configured!;
		}
	}
}
