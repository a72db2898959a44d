using MailClient.UI.Forms;
using MailClient.UI.SpellChecker;

namespace MailClient.UI;

/// <summary>
/// The spell-check options of one kind of editor (mail, other items, chat): whether checking is
/// on and which dictionary it uses. The options are kept in the program settings.
/// </summary>
public class SpellCheckerSettings
{
	private readonly string key;

	private ISpellChecker? spellChecker;

	private string? spellCheckerCulture;

	private SpellCheckerSettings(string key)
	{
		this.key = key;
		DictionaryManager.FilesReloaded += (s, e) => spellChecker = null;
	}

	/// <summary>The options of the mail editors.</summary>
	public static SpellCheckerSettings EmailSettings { get; } = new SpellCheckerSettings("Email");

	/// <summary>The options of the editors of events, tasks, contacts and notes.</summary>
	public static SpellCheckerSettings GeneralSettings { get; } = new SpellCheckerSettings("General");

	/// <summary>The options of the chat editor.</summary>
	public static SpellCheckerSettings IMSettings { get; } = new SpellCheckerSettings("IM");

	/// <summary>Whether words are checked while typing.</summary>
	public bool UseSpellChecker
	{
		get => Program.Settings.GetDynamicKeyBoolValue("SpellChecker." + key + ".Use", true);
		set => Program.Settings.SetDynamicKeyBoolValue("SpellChecker." + key + ".Use", value);
	}

	/// <summary>The culture name of the dictionary ("en-US"); the UI culture until one is chosen.</summary>
	public string DictionaryCulture
	{
		get => Program.Settings.GetDynamicKeyStringValue("SpellChecker." + key + ".Dictionary", System.Globalization.CultureInfo.CurrentUICulture.Name);
		set
		{
			Program.Settings.SetDynamicKeyStringValue("SpellChecker." + key + ".Dictionary", value);
			spellChecker = null;
		}
	}

	/// <summary>
	/// True when the dictionary of <see cref="DictionaryCulture"/> is installed.
	/// </summary>
	public bool CheckIfActiveDictionaryExists()
	{
		return DictionaryManager.GetDictionaryPath(DictionaryCulture) != null;
	}

	/// <summary>
	/// The spell checker for the chosen dictionary (one that knows only the user's words when the
	/// dictionary is not installed).
	/// </summary>
	public ISpellChecker GetSpellChecker()
	{
		string culture = DictionaryCulture;
		if (spellChecker == null || spellCheckerCulture != culture)
		{
			spellChecker = new HunspellSpellChecker(DictionaryManager.GetDictionaryPath(culture), DictionaryManager.CustomWordsPath);
			spellCheckerCulture = culture;
		}
		return spellChecker;
	}
}
