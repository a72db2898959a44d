namespace MailClient.UI.Mail;

/// <summary>
/// What to do with messages written in a language, as the user chose it ("never translate
/// German", "always translate French"). The choices are kept in the settings, one per language.
/// </summary>
public class TranslateDefaultActions
{
	/// <summary>The choice for a language.</summary>
	public enum TranslateActionType
	{
		/// <summary>Offer a translation (the default).</summary>
		Ask = 0,
		/// <summary>Translate messages in the language without asking.</summary>
		AlwaysTranslate = 1,
		/// <summary>Never offer a translation.</summary>
		NeverTranslate = 2,
		Always = AlwaysTranslate,
		Never = NeverTranslate,
	}

	private const string KeyPrefix = "TranslateDefaultAction.";

	private readonly MailClient.Settings.Settings settings;

	public TranslateDefaultActions(MailClient.Settings.Settings settings)
	{
		this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
	}

	/// <summary>Raised when the choice for a language changed.</summary>
	public event EventHandler<string>? ActionChanged;

	/// <summary>The choice for the language (its primary subtag counts: "de-AT" is "de").</summary>
	public TranslateActionType GetTranslateAction(string languageCode)
	{
		string key = KeyOf(languageCode);
		if (key == null)
			return TranslateActionType.Ask;
		int value = settings.GetDynamicKeyIntValue(key, (int)TranslateActionType.Ask);
		return Enum.IsDefined(typeof(TranslateActionType), value) ? (TranslateActionType)value : TranslateActionType.Ask;
	}

	/// <summary>Keeps the choice for the language.</summary>
	public void SetTranslateAction(string languageCode, TranslateActionType action)
	{
		string key = KeyOf(languageCode);
		if (key == null)
			return;
		settings.SetDynamicKeyIntValue(key, (int)action);
		ActionChanged?.Invoke(this, Normalize(languageCode));
	}

	/// <summary>Forgets the choice for the language (translations are offered again).</summary>
	public void ResetTranslateAction(string languageCode) => SetTranslateAction(languageCode, TranslateActionType.Ask);

	/// <summary>The languages with a choice other than <see cref="TranslateActionType.Ask"/>.</summary>
	public IDictionary<string, TranslateActionType> GetAllActions()
	{
		var result = new Dictionary<string, TranslateActionType>(StringComparer.OrdinalIgnoreCase);
		foreach (var pair in settings.GetValuesWithPrefix(KeyPrefix))
		{
			if (int.TryParse(Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture), out int value)
				&& value != (int)TranslateActionType.Ask && Enum.IsDefined(typeof(TranslateActionType), value))
			{
				result[pair.Key.Substring(KeyPrefix.Length)] = (TranslateActionType)value;
			}
		}
		return result;
	}

	/// <summary>The primary subtag of a language code, lower case ("pt-BR" gives "pt"); empty for none.</summary>
	public static string Normalize(string languageCode)
	{
		if (string.IsNullOrWhiteSpace(languageCode))
			return string.Empty;
		string code = languageCode.Trim();
		int dash = code.IndexOfAny(new[] { '-', '_' });
		// Chinese keeps its script or region, since the two written forms are different languages to translate.
		if (dash > 0 && !code.StartsWith("zh", StringComparison.OrdinalIgnoreCase))
			code = code.Substring(0, dash);
		return code.ToLowerInvariant();
	}

	private static string KeyOf(string languageCode)
	{
		string code = Normalize(languageCode);
		return code.Length == 0 ? null : KeyPrefix + code;
	}
}
