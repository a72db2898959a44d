using System.Text;
using WeCantSpell.Hunspell;

namespace MailClient.UI.SpellChecker;

/// <summary>
/// A spell checker over a Hunspell dictionary (.dic and .aff files), with the user's own words
/// kept one per line in a text file.
/// </summary>
public class HunspellSpellChecker : ISpellChecker
{
	private readonly WordList? wordList;

	private readonly string customWordsPath;

	private readonly HashSet<string> customWords;

	private readonly object sync = new object();

	/// <param name="dictionaryPath">The .dic file; the .aff file has the same name. A missing file gives a checker that knows only the user's words.</param>
	/// <param name="customWordsPath">The file with the user's words.</param>
	public HunspellSpellChecker(string? dictionaryPath, string customWordsPath)
	{
		if (!string.IsNullOrEmpty(dictionaryPath) && File.Exists(dictionaryPath))
		{
			string affixPath = Path.ChangeExtension(dictionaryPath, ".aff");
			wordList = File.Exists(affixPath)
				? WordList.CreateFromFiles(dictionaryPath, affixPath)
				: WordList.CreateFromFiles(dictionaryPath);
		}

		this.customWordsPath = customWordsPath;
		customWords = new HashSet<string>(StringComparer.CurrentCulture);
		if (File.Exists(customWordsPath))
		{
			foreach (var line in File.ReadAllLines(customWordsPath, Encoding.UTF8))
			{
				if (line.Trim().Length > 0)
					customWords.Add(line.Trim());
			}
		}
	}

	/// <summary>Whether a dictionary was loaded.</summary>
	public bool HasDictionary => wordList != null;

	public bool Spell(string word)
	{
		if (string.IsNullOrWhiteSpace(word))
			return true;
		lock (sync)
		{
			if (customWords.Contains(word))
				return true;
			return wordList == null || wordList.Check(word);
		}
	}

	public IEnumerable<string> Suggest(string word, int count)
	{
		if (wordList == null || string.IsNullOrWhiteSpace(word))
			return Enumerable.Empty<string>();
		lock (sync)
		{
			return wordList.Suggest(word).Take(count).ToList();
		}
	}

	public bool IsCustom(string word)
	{
		lock (sync)
		{
			return customWords.Contains(word);
		}
	}

	public void Add(string word)
	{
		if (string.IsNullOrWhiteSpace(word))
			return;
		lock (sync)
		{
			if (customWords.Add(word.Trim()))
				SaveCustomWords();
		}
	}

	public void Remove(string word)
	{
		lock (sync)
		{
			if (customWords.Remove(word))
				SaveCustomWords();
		}
	}

	private void SaveCustomWords()
	{
		var directory = Path.GetDirectoryName(customWordsPath);
		if (!string.IsNullOrEmpty(directory))
			Directory.CreateDirectory(directory);
		File.WriteAllLines(customWordsPath, customWords.OrderBy(w => w, StringComparer.CurrentCulture), Encoding.UTF8);
	}
}
