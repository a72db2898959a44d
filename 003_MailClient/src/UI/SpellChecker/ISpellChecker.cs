namespace MailClient.UI.SpellChecker;

/// <summary>
/// Checks words against a dictionary and the user's own words.
/// </summary>
public interface ISpellChecker
{
	/// <summary>True when the word is spelled correctly (or is one of the user's words).</summary>
	bool Spell(string word);

	/// <summary>Up to <paramref name="count"/> corrections for a misspelled word.</summary>
	IEnumerable<string> Suggest(string word, int count);

	/// <summary>True when the user added the word.</summary>
	bool IsCustom(string word);

	/// <summary>Adds the word to the user's words.</summary>
	void Add(string word);

	/// <summary>Removes the word from the user's words.</summary>
	void Remove(string word);
}
