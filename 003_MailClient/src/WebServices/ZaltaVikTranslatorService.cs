/*
 * Calls a translation service at a configured base address through an HttpClient passed in by the
 * caller. Each request also sends the string from getPersonalString: as the n query argument when
 * languages are listed, and as the n field when text is translated. Languages come back as a map
 * from code to name, and a translation comes back as the answer's text field. A failing status
 * throws.
 */
using System.Text;
using System.Text.Json.Nodes;

namespace MailClient.WebServices;

/// <summary>Translations by the product's own translation service at the given address.</summary>
public class ZaltaVikTranslatorService : ITranslatorService
{
	private readonly HttpClient httpClient;
	private readonly string serviceUrl;
	/// <summary>
	/// Called again for every request, so the string sent can differ from one call to the next.
	/// </summary>
	private readonly Func<string> getPersonalString;

	public ZaltaVikTranslatorService(HttpClient httpClient, string serviceUrl, Func<string> getPersonalString)
	{
		this.httpClient = httpClient;
		this.serviceUrl = serviceUrl;
		this.getPersonalString = getPersonalString;
	}

	/// <summary>The languages of the service ("languages"), with their names in the display language.</summary>
	public async Task<IDictionary<string, string>?> GetLanguageNamesAsync(string displayLanguage, CancellationToken cancellationToken)
	{
		// TrimEnd keeps the slash from doubling when the address ends with one; a null display
		// language is sent as an empty argument.
		string url = serviceUrl.TrimEnd('/') + "/languages?displayLanguage=" + Uri.EscapeDataString(displayLanguage ?? "") + "&n=" + Uri.EscapeDataString(getPersonalString());
		using var response = await httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false);
		response.EnsureSuccessStatusCode();
		string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		// Each entry of the "translation" object maps a code to its "name", or to the code when
		// there is no name. An answer without the object gives an empty map, not null.
		if (JsonNode.Parse(text)?["translation"] is JsonObject languages)
		{
			foreach (var language in languages)
				result[language.Key] = (string?)language.Value?["name"] ?? language.Key;
		}
		return result;
	}

	/// <summary>The content translated by the service ("translate"), as HTML or plain text.</summary>
	public async Task<string?> TranslateAsync(string content, string? fromLanguage, string toLanguage, bool isHtml, CancellationToken cancellationToken)
	{
		// A null fromLanguage is written as a JSON null rather than left out.
		var body = new JsonObject
		{
			["text"] = content,
			["from"] = fromLanguage,
			["to"] = toLanguage,
			["textType"] = isHtml ? "html" : "plain",
			["n"] = getPersonalString(),
		};
		using var request = new HttpRequestMessage(HttpMethod.Post, serviceUrl.TrimEnd('/') + "/translate")
		{
			Content = new StringContent(body.ToJsonString(), Encoding.UTF8, "application/json"),
		};
		using var response = await httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
		response.EnsureSuccessStatusCode();
		string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		// Returns null when the answer has no "text" field.
		return (string?)JsonNode.Parse(text)?["text"];
	}
}
