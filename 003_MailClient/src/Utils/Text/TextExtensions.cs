using System.Text;
using System.Text.RegularExpressions;

namespace MailClient.Utils.Text;

public static class TextExtensions
{
	/// <summary>The runs of right-to-left characters (Hebrew, Arabic and the like) in the text.</summary>
	public static IEnumerable<TextRange> GetRtlRanges(this string text)
	{
		int start = -1;
		for (int i = 0; i <= text.Length; i++)
		{
			bool rtl = i < text.Length && IsRightToLeft(text[i]);
			if (rtl && start < 0)
				start = i;
			else if (!rtl && start >= 0)
			{
				yield return new TextRange(start, i - start);
				start = -1;
			}
		}
	}

	private static bool IsRightToLeft(char c)
		=> c >= '\u0590' && c <= '\u08FF' || c >= '\uFB1D' && c <= '\uFDFF' || c >= '\uFE70' && c <= '\uFEFF';

	/// <summary>
	/// The (HTML) text with its runs of spaces kept when shown: in a run of spaces, and at the start
	/// of the text, every space after the first (or the leading one) becomes "&amp;nbsp;".
	/// </summary>
	public static string ReplaceMultipleSpaces(this string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf(' ') < 0)
			return text;
		var result = new StringBuilder(text.Length + 16);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == ' ' && (i == 0 || text[i - 1] == ' '))
				result.Append("&nbsp;");
			else
				result.Append(c);
		}
		return result.ToString();
	}

	private static readonly Regex HtmlToken = new(@"<!--.*?-->|<[^>]*>|[^<]+", RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex TagName = new(@"^<\s*(/)?\s*([a-zA-Z][a-zA-Z0-9]*)", RegexOptions.Compiled);
	private static readonly HashSet<string> BlockTags = new(StringComparer.OrdinalIgnoreCase)
	{
		"html", "head", "body", "title", "meta", "link", "style", "script", "div", "p", "table", "thead", "tbody", "tfoot", "tr", "td", "th",
		"ul", "ol", "li", "dl", "dt", "dd", "h1", "h2", "h3", "h4", "h5", "h6", "blockquote", "pre", "hr", "br", "form", "section", "article",
		"header", "footer", "nav", "aside", "figure", "figcaption", "center", "colgroup", "col", "caption",
	};
	private static readonly HashSet<string> VoidTags = new(StringComparer.OrdinalIgnoreCase)
	{
		"area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "track", "wbr",
	};
	private static readonly HashSet<string> RawTextTags = new(StringComparer.OrdinalIgnoreCase) { "pre", "script", "style", "textarea" };

	/// <summary>
	/// The HTML laid out for reading: each block element (paragraphs, divisions, tables, lists, the
	/// document's parts) on its own line, indented by its depth; inline content stays as it is, and
	/// the content of pre, script, style and textarea elements is left untouched.
	/// </summary>
	public static string FormatHtml(this string html)
	{
		if (string.IsNullOrEmpty(html))
			return html;

		var result = new StringBuilder(html.Length + html.Length / 4);
		int depth = 0;
		bool lineStart = true;
		string? rawTag = null;

		void NewLine()
		{
			if (!lineStart)
			{
				result.Append("\r\n");
				lineStart = true;
			}
		}

		void Write(string token)
		{
			if (lineStart)
				result.Append('\t', depth);
			result.Append(token);
			lineStart = false;
		}

		foreach (Match token in HtmlToken.Matches(html))
		{
			string value = token.Value;
			var name = TagName.Match(value);

			if (rawTag != null)
			{
				// Inside pre/script/style/textarea everything is written as it came, up to the closing tag.
				if (name.Success && name.Groups[1].Success && string.Equals(name.Groups[2].Value, rawTag, StringComparison.OrdinalIgnoreCase))
				{
					rawTag = null;
					depth = Math.Max(0, depth - 1);
					result.Append(value);
					lineStart = false;
					NewLine();
				}
				else
				{
					result.Append(value);
					lineStart = false;
				}
				continue;
			}

			if (!name.Success)
			{
				// Text or a comment: whitespace between blocks is dropped, other text kept inline.
				if (value.StartsWith("<!", StringComparison.Ordinal))
				{
					NewLine();
					Write(value);
					NewLine();
				}
				else if (value.Trim().Length > 0)
				{
					Write(lineStart ? value.TrimStart() : value);
				}
				continue;
			}

			string tag = name.Groups[2].Value;
			bool closing = name.Groups[1].Success;
			if (!BlockTags.Contains(tag))
			{
				Write(value);
				continue;
			}

			if (closing)
			{
				depth = Math.Max(0, depth - 1);
				NewLine();
				Write(value);
				NewLine();
			}
			else
			{
				NewLine();
				Write(value);
				bool selfClosing = VoidTags.Contains(tag) || value.EndsWith("/>", StringComparison.Ordinal);
				if (!selfClosing)
				{
					depth++;
					if (RawTextTags.Contains(tag))
					{
						rawTag = tag;
						continue;
					}
				}
				NewLine();
			}
		}
		return result.ToString().TrimEnd();
	}

	/// <summary>Appends the texts one after another.</summary>
	public static StringBuilder Append(this StringBuilder builder, params string?[] values)
	{
		foreach (var value in values)
			builder.Append(value);
		return builder;
	}
}
