using System.Net;
using System.Text;

namespace MailClient.UI.SpellChecker;

/// <summary>
/// Replaces a word of an HTML document by another text, everywhere or where the
/// <see cref="WordFound"/> handler says so.
/// </summary>
public class ReplaceWordsProcessor : HtmlWordsProcessor
{
	/// <summary>
	/// The word to replace was found; the handler decides whether this one is replaced.
	/// </summary>
	public class WordFoundEventArgs : EventArgs
	{
		public WordFoundEventArgs(string word)
		{
			Word = word;
		}

		public string Word { get; }

		/// <summary>Whether this occurrence is replaced (true unless the handler says otherwise).</summary>
		public bool PerformReplace { get; set; } = true;
	}

	private readonly string word;

	private readonly string newText;

	public ReplaceWordsProcessor(string word, string newText)
	{
		this.word = word;
		this.newText = newText ?? string.Empty;
	}

	public event EventHandler<WordFoundEventArgs>? WordFound;

	protected override void WriteWord(StringBuilder output, string current)
	{
		if (current == word)
		{
			var e = new WordFoundEventArgs(current);
			WordFound?.Invoke(this, e);
			if (e.PerformReplace)
			{
				output.Append(WebUtility.HtmlEncode(newText));
				return;
			}
		}
		base.WriteWord(output, current);
	}
}
