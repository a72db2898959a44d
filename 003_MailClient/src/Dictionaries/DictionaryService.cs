namespace MailClient.Dictionaries;

/// <summary>Gets the spelling dictionaries from the web, with the given client.</summary>
public class DictionaryService
{
	private readonly HttpClient httpClient;

	public DictionaryService(HttpClient httpClient)
	{
		this.httpClient = httpClient;
	}
}
