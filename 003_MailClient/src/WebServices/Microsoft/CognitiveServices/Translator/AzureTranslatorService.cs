/*
 * Talks to the Azure Translator 3.0 REST API through one static HttpClient. GetLanguageNamesAsync
 * reads the translation languages into a map from code to name. TranslateAsync posts one text and
 * returns its first translation. A failing HTTP status throws from EnsureSuccessStatusCode rather
 * than returning null.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Nodes;

namespace MailClient.WebServices.Microsoft.CognitiveServices.Translator;

/// <summary>Translations by Microsoft's Azure translator (Cognitive Services, Translator API 3.0).</summary>
public class AzureTranslatorService : ITranslatorService
{
	private const string ServiceUrl = "https://api.cognitive.microsofttranslator.com/";
	private static readonly HttpClient httpClient = new HttpClient();

	/// <summary>The languages of the translator ("languages", scope translation) with their names in the display language.</summary>
	public async Task<IDictionary<string, string>?> GetLanguageNamesAsync(string displayLanguage, CancellationToken cancellationToken)
	{
		using var request = new HttpRequestMessage(HttpMethod.Get, ServiceUrl + "languages?api-version=3.0&scope=translation");
		// The Accept-Language header asks for the language names in the display language; an empty
		// one leaves the header out.
		if (!string.IsNullOrEmpty(displayLanguage))
			request.Headers.AcceptLanguage.Add(new StringWithQualityHeaderValue(displayLanguage));
		using var response = await httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
		response.EnsureSuccessStatusCode();
		string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		// Only the "translation" object is read. Each entry maps a code such as "de" to its
		// "name", or to the code itself when the entry has no name, with keys compared ignoring
		// case. An answer without the object gives an empty map, not null.
		if (JsonNode.Parse(text)?["translation"] is JsonObject languages)
		{
			foreach (var language in languages)
				result[language.Key] = (string?)language.Value?["name"] ?? language.Key;
		}
		return result;
	}

	/// <summary>The content translated by the translator ("translate"), as HTML or plain text.</summary>
	public async Task<string?> TranslateAsync(string content, string? fromLanguage, string toLanguage, bool isHtml, CancellationToken cancellationToken)
	{
		// When there is no source language the from argument is left out, so the service detects
		// the language.
		string url = ServiceUrl + "translate?api-version=3.0&to=" + Uri.EscapeDataString(toLanguage)
			+ (string.IsNullOrEmpty(fromLanguage) ? "" : "&from=" + Uri.EscapeDataString(fromLanguage))
			+ "&textType=" + (isHtml ? "html" : "plain");
		// The body is a JSON array holding one {"Text": content} object, so the first item of the
		// answer holds this text's translation.
		var body = new JsonArray { new JsonObject { ["Text"] = content } };
		using var request = new HttpRequestMessage(HttpMethod.Post, url)
		{
			Content = new StringContent(body.ToJsonString(), Encoding.UTF8, "application/json"),
		};
		using var response = await httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
		response.EnsureSuccessStatusCode();
		string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		// Returns null when any step of [0].translations[0].text is missing.
		return (string?)JsonNode.Parse(text)?[0]?["translations"]?[0]?["text"];
	}
}
