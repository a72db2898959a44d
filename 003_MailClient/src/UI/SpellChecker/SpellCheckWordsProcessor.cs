using System.Net;
using System.Text;

namespace MailClient.UI.SpellChecker;

/// <summary>
/// Marks the misspelled words of an HTML document: each is put into a span of the spell-check
/// class, and the one the <see cref="MisspelledWordFound"/> handler picks also gets the highlight
/// class.
/// </summary>
public class SpellCheckWordsProcessor : HtmlWordsProcessor
{
	/// <summary>
	/// A misspelled word was found; the handler decides whether it is the one to highlight.
	/// </summary>
	public class WordCheckEventArgs : EventArgs
	{
		public WordCheckEventArgs(string word)
		{
			Word = word;
		}

		public string Word { get; }

		/// <summary>Set to highlight this word.</summary>
		public bool PerformCheck { get; set; }
	}

	private readonly ISpellChecker spellChecker;

	private readonly string className;

	private readonly string highlightClassName;

	public SpellCheckWordsProcessor(ISpellChecker spellChecker, string className, string highlightClassName)
	{
		this.spellChecker = spellChecker;
		this.className = className;
		this.highlightClassName = highlightClassName;
	}

	public event EventHandler<WordCheckEventArgs>? MisspelledWordFound;

	protected override void WriteWord(StringBuilder output, string word)
	{
		if (word.Length <= 1 || spellChecker == null || spellChecker.Spell(word))
		{
			base.WriteWord(output, word);
			return;
		}

		var e = new WordCheckEventArgs(word);
		MisspelledWordFound?.Invoke(this, e);
		output.Append("<span class=\"").Append(className);
		if (e.PerformCheck)
			output.Append(' ').Append(highlightClassName);
		output.Append("\">").Append(WebUtility.HtmlEncode(word)).Append("</span>");
	}
}
