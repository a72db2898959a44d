namespace MailClient.WebServices;

/// <summary>A web service that translates the text of messages.</summary>
public interface ITranslatorService
{
	/// <summary>The languages the service translates, by code, with their names in the display language; null or empty when it gives none.</summary>
	Task<IDictionary<string, string>?> GetLanguageNamesAsync(string displayLanguage, CancellationToken cancellationToken);

	/// <summary>The content translated into the language (from the given one, or from the one the service detects when null); null when the service gives no translation.</summary>
	Task<string?> TranslateAsync(string content, string? fromLanguage, string toLanguage, bool isHtml, CancellationToken cancellationToken);
}
