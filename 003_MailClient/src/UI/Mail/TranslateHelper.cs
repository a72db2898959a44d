using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using MailClient.Streams;
using MailClient.WebServices;

namespace MailClient.UI.Mail;

/// <summary>
/// Translates messages with the translation services the program knows, the preferred ones
/// first, falling back to the next service when one fails; detects the language of a text on the
/// computer (<see cref="LanguageDetector"/>); and says, by the user's choices
/// (<see cref="TranslateDefaultActions"/>) and the language the user reads, whether and into
/// which language a message is offered for translation.
/// </summary>
public class TranslateHelper
{
	/// <summary>The longest content (in characters) translated in one piece; longer messages are offered as "too long".</summary>
	public const int CharacterLimit = 50000;

	/// <summary>
	/// Languages the translation services support, used until the services were asked for their
	/// list (Microsoft Translator's languages).
	/// </summary>
	private static readonly string[] KnownLanguages =
	{
		"af", "ar", "bg", "bn", "bs", "ca", "cs", "cy", "da", "de", "el", "en", "es", "et", "fa", "fi", "fil", "fj", "fr", "ga",
		"he", "hi", "hr", "ht", "hu", "hy", "id", "is", "it", "ja", "ka", "kk", "ko", "lt", "lv", "mg", "ms", "mt", "nb", "nl",
		"pl", "pt", "ro", "ru", "sk", "sl", "sm", "sq", "sr", "sv", "sw", "ta", "te", "th", "to", "tr", "ty", "uk", "ur", "vi",
		"zh-Hans", "zh-Hant",
	};

	private readonly MailClient.Settings.Settings settings;
	private readonly List<ITranslatorService> services;
	private readonly object sync = new object();
	private HashSet<string>? supportedLanguages;

	/// <param name="settings">The settings with the user's language choices.</param>
	/// <param name="services">The translation services, each with whether it is preferred; preferred services are tried first.</param>
	/// <param name="loader">Loads the parts of the translation support that are fetched on demand.</param>
	public TranslateHelper(MailClient.Settings.Settings settings, IEnumerable<(ITranslatorService Service, bool Preferred)> services, TranslateHelperLoader loader)
	{
		this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
		Loader = loader;
		this.services = (services ?? Enumerable.Empty<(ITranslatorService, bool)>())
			.Where(s => s.Item1 != null)
			.Select((s, index) => (s.Item1, s.Item2, index))
			.OrderBy(s => s.Item2 ? 0 : 1)
			.ThenBy(s => s.index)
			.Select(s => s.Item1)
			.ToList();
		TranslateDefaultActions = new TranslateDefaultActions(settings);
	}

	/// <summary>Loads the parts of the translation support that are fetched on demand (as handed in).</summary>
	public TranslateHelperLoader Loader { get; }

	/// <summary>The user's choices per language (never or always translate).</summary>
	public TranslateDefaultActions TranslateDefaultActions { get; }

	/// <summary>Whether any translation service is available.</summary>
	public bool HasServices => services.Count > 0;

	/// <summary>The language of the text (a two-letter code), or null when it cannot be told.</summary>
	public string DetectLanguage(string text) => LanguageDetector.Detect(text);

	/// <summary>
	/// The codes of the languages that can be translated from and into: the services' own list
	/// once it was fetched (<see cref="GetLanguageNamesAsync"/>), a built-in list before that.
	/// </summary>
	public IEnumerable<string> GetSupportedTranslateLanguages()
	{
		lock (sync)
			return supportedLanguages != null ? supportedLanguages.ToList() : KnownLanguages.ToList();
	}

	/// <summary>
	/// The languages the services translate, by code, with their names in the language
	/// <paramref name="displayLanguage"/>; the first service that answers gives the list.
	/// </summary>
	/// <exception cref="InvalidOperationException">No service gave a list (the last failure is the inner exception).</exception>
	public async Task<IDictionary<string, string>> GetLanguageNamesAsync(string displayLanguage, CancellationToken cancellationToken)
	{
		Exception? lastError = null;
		foreach (var service in services)
		{
			cancellationToken.ThrowIfCancellationRequested();
			try
			{
				var names = await service.GetLanguageNamesAsync(displayLanguage, cancellationToken).ConfigureAwait(false);
				if (names != null && names.Count > 0)
				{
					lock (sync)
						supportedLanguages = new HashSet<string>(names.Keys, StringComparer.OrdinalIgnoreCase);
					return new Dictionary<string, string>(names, StringComparer.OrdinalIgnoreCase);
				}
			}
			catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
			{
				throw;
			}
			catch (Exception ex)
			{
				lastError = ex;
			}
		}
		if (lastError is System.Net.WebException)
			throw lastError;
		throw new InvalidOperationException("No translation service could list its languages.", lastError);
	}

	/// <summary>
	/// Translates an HTML text from <paramref name="fromLanguage"/> (detected by the service when
	/// null or empty) into <paramref name="toLanguage"/>; null when no service could translate it.
	/// </summary>
	public async Task<StringBuilder> TranslateAsync(string html, string fromLanguage, string toLanguage, CancellationToken cancellationToken)
	{
		string? translated = await TranslateTextAsync(html ?? string.Empty, fromLanguage, toLanguage, true, cancellationToken).ConfigureAwait(false);
		return translated == null ? null : new StringBuilder(translated);
	}

	/// <summary>
	/// Translates the content read from <paramref name="contentGetter"/> (HTML, UTF-8) and returns
	/// the translation as a new stream (UTF-8, at its start); <see cref="Stream.Null"/> when no
	/// service could translate it.
	/// </summary>
	public async Task<Stream> TranslateAsync(Func<Stream> contentGetter, string fromLanguage, string toLanguage, CancellationToken cancellationToken)
	{
		if (contentGetter == null)
			throw new ArgumentNullException(nameof(contentGetter));
		string content;
		using (var stream = contentGetter())
		{
			if (stream == null)
				return Stream.Null;
			using var reader = new StreamReader(stream, Encoding.UTF8, true);
			content = await reader.ReadToEndAsync().ConfigureAwait(false);
		}
		string? translated = await TranslateTextAsync(content, fromLanguage, toLanguage, true, cancellationToken).ConfigureAwait(false);
		if (translated == null)
			return Stream.Null;
		var result = new ScatteredMemoryStream();
		byte[] bytes = new UTF8Encoding(false).GetBytes(translated);
		result.Write(bytes, 0, bytes.Length);
		result.Position = 0;
		return result;
	}

	/// <summary>
	/// The language a message in <paramref name="detectedLanguage"/> is offered translated into:
	/// the language the user translates into (the language of the program when none was chosen).
	/// False when the user never wants this language translated, or when it already is the
	/// language the user reads.
	/// </summary>
	public bool TryGetTranslationTargetLangCode(string detectedLanguage, out string targetLanguage)
	{
		targetLanguage = null!;
		if (string.IsNullOrWhiteSpace(detectedLanguage))
			return false;
		if (TranslateDefaultActions.GetTranslateAction(detectedLanguage) == TranslateDefaultActions.TranslateActionType.NeverTranslate)
			return false;

		string target = settings.GetTranslateToLanguage(null);
		if (string.IsNullOrWhiteSpace(target))
			target = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		if (string.IsNullOrWhiteSpace(target) || target == "iv")
			target = "en";

		if (string.Equals(TranslateDefaultActions.Normalize(target), TranslateDefaultActions.Normalize(detectedLanguage), StringComparison.OrdinalIgnoreCase))
			return false;
		var supported = GetSupportedTranslateLanguages();
		if (!supported.Any(code => string.Equals(TranslateDefaultActions.Normalize(code), TranslateDefaultActions.Normalize(target), StringComparison.OrdinalIgnoreCase)))
			return false;

		targetLanguage = target;
		return true;
	}

	/// <summary>The translation by the first service that gives one; null when none does.</summary>
	private async Task<string?> TranslateTextAsync(string content, string fromLanguage, string toLanguage, bool isHtml, CancellationToken cancellationToken)
	{
		if (string.IsNullOrEmpty(toLanguage))
			throw new ArgumentException("No language to translate into.", nameof(toLanguage));
		if (string.IsNullOrWhiteSpace(content))
			return content;
		foreach (var service in services)
		{
			cancellationToken.ThrowIfCancellationRequested();
			try
			{
				string? translated = await service.TranslateAsync(content, string.IsNullOrEmpty(fromLanguage) ? null : fromLanguage, toLanguage, isHtml, cancellationToken).ConfigureAwait(false);
				if (translated != null)
					return translated;
			}
			catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
			{
				throw;
			}
			catch (Exception)
			{
				// The next service is tried.
			}
		}
		return null;
	}
}
