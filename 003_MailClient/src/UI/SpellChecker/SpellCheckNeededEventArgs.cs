namespace MailClient.UI.SpellChecker;

/// <summary>
/// The editor asks whether a word is misspelled.
/// </summary>
public class SpellCheckNeededEventArgs : EventArgs
{
	public SpellCheckNeededEventArgs(string word)
	{
		Word = word;
	}

	public string Word { get; }

	/// <summary>Set by the handler when the word is misspelled.</summary>
	public bool IsMisspelled { get; set; }
}
