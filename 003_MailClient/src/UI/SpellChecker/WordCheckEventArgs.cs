namespace MailClient.UI.SpellChecker;

/// <summary>
/// The spell check moved to a word.
/// </summary>
public class WordCheckEventArgs : EventArgs
{
	public WordCheckEventArgs(string word, bool misspelled)
	{
		Word = word;
		Misspelled = misspelled;
	}

	public string Word { get; }

	public bool Misspelled { get; }
}
