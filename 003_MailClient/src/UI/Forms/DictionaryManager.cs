namespace MailClient.UI.Forms;

/// <summary>
/// The spell-check dictionaries installed in the profile's Dictionaries folder (Hunspell .dic and
/// .aff files named after their culture, such as en_US.dic) and the file of the user's own words.
/// </summary>
public static class DictionaryManager
{
	private static Dictionary<string, string>? dictionaries;

	/// <summary>Raised after the folder was read again.</summary>
	public static event EventHandler? FilesReloaded;

	/// <summary>The folder with the dictionary files.</summary>
	public static string DictionariesPath => Path.Combine(Program.DbLocation, "Dictionaries");

	/// <summary>The file with the words the user added.</summary>
	public static string CustomWordsPath => Path.Combine(DictionariesPath, "custom.txt");

	/// <summary>The installed dictionaries: culture name ("en-US") to .dic file.</summary>
	public static IReadOnlyDictionary<string, string> Dictionaries => dictionaries ??= Scan();

	/// <summary>
	/// The .dic file for a culture ("de-DE"), falling back to another of the same language
	/// ("de-AT"); null when none is installed.
	/// </summary>
	public static string? GetDictionaryPath(string culture)
	{
		if (string.IsNullOrEmpty(culture))
			return null;
		if (Dictionaries.TryGetValue(culture, out var path))
			return path;
		string language = culture.Split('-')[0];
		return Dictionaries.FirstOrDefault(d => d.Key.Split('-')[0].Equals(language, StringComparison.OrdinalIgnoreCase)).Value;
	}

	/// <summary>
	/// Reads the Dictionaries folder again (after dictionaries were downloaded or removed) and
	/// lets the spell checkers load them anew.
	/// </summary>
	public static void ReloadFiles()
	{
		dictionaries = Scan();
		FilesReloaded?.Invoke(null, EventArgs.Empty);
	}

	private static Dictionary<string, string> Scan()
	{
		var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		try
		{
			if (!Directory.Exists(DictionariesPath))
				return result;
			foreach (var file in Directory.GetFiles(DictionariesPath, "*.dic"))
			{
				string culture = Path.GetFileNameWithoutExtension(file).Replace('_', '-');
				result[culture] = file;
			}
		}
		catch (IOException)
		{
		}
		catch (UnauthorizedAccessException)
		{
		}
		return result;
	}
}
