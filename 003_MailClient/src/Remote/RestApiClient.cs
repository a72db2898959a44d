using MailClient.Licensing.Client.Generated;

namespace MailClient.Remote;

/// <summary>The product's web API (licences, AI credits and the like), through its generated client.</summary>
public class RestApiClient
{
	/// <summary>The base address of the web API: the product's site (MAILCLIENT_WEBSITE, this machine by default).</summary>
	public static string BASE_URL => BrandingUtils.WebSite + "api/";

	private readonly GeneratedClient client;

	public RestApiClient(GeneratedClient client)
	{
		this.client = client;
	}
}
