namespace MailClient.WebServices;

/// <summary>Translations by the product's own translation service at the given address.</summary>
public class ZaltaVikTranslatorService : ITranslatorService
{
	private readonly HttpClient httpClient;
	private readonly string serviceUrl;
	private readonly Func<string> getPersonalString;

	public ZaltaVikTranslatorService(HttpClient httpClient, string serviceUrl, Func<string> getPersonalString)
	{
		this.httpClient = httpClient;
		this.serviceUrl = serviceUrl;
		this.getPersonalString = getPersonalString;
	}
}
