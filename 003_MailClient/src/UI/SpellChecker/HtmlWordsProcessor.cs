using System.Net;
using System.Text;

namespace MailClient.UI.SpellChecker;

/// <summary>
/// Walks the words of an HTML document (text outside tags, scripts and styles), numbering them
/// from 1 in <see cref="WordIndex"/>, and writes the document out again; derived processors can
/// change each word on the way.
/// </summary>
public class HtmlWordsProcessor
{
	/// <summary>The number of the last word processed (0 before the first).</summary>
	public int WordIndex { get; private set; }

	/// <summary>
	/// Processes the document and returns the written document.
	/// </summary>
	public void ProcessHtml(string html, out string newHtml)
	{
		var output = new StringBuilder(html?.Length ?? 0);
		Process(html ?? string.Empty, output);
		newHtml = output.ToString();
	}

	/// <summary>
	/// Processes the document and writes it as UTF-8 to <paramref name="outputStream"/>.
	/// </summary>
	public void ProcessHtml(string html, Stream outputStream)
	{
		ProcessHtml(html, out string newHtml);
		var bytes = new UTF8Encoding(false).GetBytes(newHtml);
		outputStream.Write(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// Writes a word; the default writes it as it is (HTML-encoded).
	/// </summary>
	protected virtual void WriteWord(StringBuilder output, string word)
	{
		output.Append(WebUtility.HtmlEncode(word));
	}

	private void Process(string html, StringBuilder output)
	{
		WordIndex = 0;
		int i = 0;
		var word = new StringBuilder();
		while (i < html.Length)
		{
			char c = html[i];
			if (c == '<')
			{
				FlushWord(output, word);
				int end = FindTagEnd(html, i);
				string tag = html.Substring(i, end - i);
				output.Append(tag);
				i = end;

				string name = TagName(tag);
				if ((name == "script" || name == "style") && !tag.StartsWith("</", StringComparison.Ordinal))
				{
					// The content of scripts and styles is copied up to the closing tag.
					int close = html.IndexOf("</" + name, i, StringComparison.OrdinalIgnoreCase);
					if (close < 0)
						close = html.Length;
					output.Append(html, i, close - i);
					i = close;
				}
				continue;
			}
			if (c == '&')
			{
				int semicolon = html.IndexOf(';', i);
				if (semicolon > i && semicolon - i <= 10)
				{
					string entity = html.Substring(i, semicolon - i + 1);
					string decoded = WebUtility.HtmlDecode(entity);
					if (decoded.Length == 1 && IsWordChar(decoded[0], word.Length > 0))
					{
						word.Append(decoded[0]);
					}
					else
					{
						FlushWord(output, word);
						output.Append(entity);
					}
					i = semicolon + 1;
					continue;
				}
			}
			if (IsWordChar(c, word.Length > 0))
			{
				word.Append(c);
			}
			else
			{
				FlushWord(output, word);
				output.Append(c);
			}
			i++;
		}
		FlushWord(output, word);
	}

	private void FlushWord(StringBuilder output, StringBuilder word)
	{
		if (word.Length == 0)
			return;
		// Apostrophes at the end belong to the text around, not to the word.
		string text = word.ToString();
		string trailing = string.Empty;
		while (text.Length > 0 && IsApostrophe(text[text.Length - 1]))
		{
			trailing = text[text.Length - 1] + trailing;
			text = text.Substring(0, text.Length - 1);
		}
		word.Clear();
		if (text.Length > 0)
		{
			WordIndex++;
			WriteWord(output, text);
		}
		output.Append(WebUtility.HtmlEncode(trailing));
	}

	private static bool IsApostrophe(char c) => c == '\'' || c == '’';

	private static bool IsWordChar(char c, bool inWord) => char.IsLetterOrDigit(c) || (inWord && (IsApostrophe(c) || c == '\u00AD'));

	private static int FindTagEnd(string html, int start)
	{
		if (string.CompareOrdinal(html, start, "<!--", 0, 4) == 0)
		{
			int comment = html.IndexOf("-->", start + 4, StringComparison.Ordinal);
			return comment < 0 ? html.Length : comment + 3;
		}
		char quote = '\0';
		for (int i = start + 1; i < html.Length; i++)
		{
			char c = html[i];
			if (quote != '\0')
			{
				if (c == quote)
					quote = '\0';
			}
			else if (c == '"' || c == '\'')
			{
				quote = c;
			}
			else if (c == '>')
			{
				return i + 1;
			}
		}
		return html.Length;
	}

	private static string TagName(string tag)
	{
		int i = tag.StartsWith("</", StringComparison.Ordinal) ? 2 : 1;
		int start = i;
		while (i < tag.Length && char.IsLetterOrDigit(tag[i]))
			i++;
		return tag.Substring(start, i - start).ToLowerInvariant();
	}
}
