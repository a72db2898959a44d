using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace MailClient.HtmlConversion;

/// <summary>Turns HTML into plain text and plain text into HTML, and escapes text for HTML.</summary>
public static class HtmlConversion
{
	/// <summary>The text a horizontal rule becomes in plain text.</summary>
	public const string HR_PLAIN_TEXT = "________________________________________________________________";

	/// <summary>Finds web addresses (with a scheme or starting with www.) and e-mail addresses in text.</summary>
	public static readonly Regex LinkDetectionRegularExpression = new(
		@"(?<url>\b(?:(?:https?|ftp|file)://|mailto:|www\.)[^\s<>""']*[^\s<>""'.,;:!?)\]])|(?<email>\b[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}\b)",
		RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Compiled);

	/// <summary>Matches a text that is a single e-mail address and nothing else.</summary>
	public static readonly Regex EmailOnlyDetectionRegularExpression = new(
		@"^\s*[A-Za-z0-9._%+'-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}\s*$",
		RegexOptions.CultureInvariant | RegexOptions.Compiled);

	private static readonly Regex DroppedElements = new(@"<(script|style|head|title|xml)\b[^>]*>.*?</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex Comments = new(@"<!--.*?-->", RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex Tag = new(@"<(?<end>/)?(?<name>[A-Za-z][A-Za-z0-9]*)(?<attributes>[^>]*)>", RegexOptions.Compiled);
	private static readonly Regex Href = new(@"\bhref\s*=\s*(?:""(?<v>[^""]*)""|'(?<v>[^']*)'|(?<v>[^\s>]+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);

	public static string HtmlEscape(string? text)
	{
		if (string.IsNullOrEmpty(text))
			return string.Empty;
		var writer = new StringWriter();
		WriteAsHtmlEscapedString(writer, text.AsSpan());
		return writer.ToString();
	}

	public static string HtmlAttributeValueEscape(string? text)
	{
		if (string.IsNullOrEmpty(text))
			return string.Empty;
		var writer = new StringWriter();
		WriteAsEscapedHtmlAttributeValue(writer, text.AsSpan());
		return writer.ToString();
	}

	public static string HtmlUnescape(string? html) => string.IsNullOrEmpty(html) ? string.Empty : WebUtility.HtmlDecode(html);

	/// <summary>Writes text so that it shows as itself in HTML: &amp;, &lt;, &gt; and quotes escaped.</summary>
	public static void WriteAsHtmlEscapedString(TextWriter writer, ReadOnlySpan<char> text)
	{
		foreach (char c in text)
		{
			switch (c)
			{
				case '&': writer.Write("&amp;"); break;
				case '<': writer.Write("&lt;"); break;
				case '>': writer.Write("&gt;"); break;
				case '"': writer.Write("&quot;"); break;
				default: writer.Write(c); break;
			}
		}
	}

	/// <summary>Writes text as the value of a quoted HTML attribute (either quote kind), line breaks as character references.</summary>
	public static void WriteAsEscapedHtmlAttributeValue(TextWriter writer, ReadOnlySpan<char> text)
	{
		foreach (char c in text)
		{
			switch (c)
			{
				case '&': writer.Write("&amp;"); break;
				case '<': writer.Write("&lt;"); break;
				case '>': writer.Write("&gt;"); break;
				case '"': writer.Write("&quot;"); break;
				case '\'': writer.Write("&#39;"); break;
				case '\n': writer.Write("&#10;"); break;
				case '\r': writer.Write("&#13;"); break;
				default: writer.Write(c); break;
			}
		}
	}

	/// <summary>The text of an HTML document or fragment, links given as "text &lt;address&gt;", quotes marked with "&gt; ".</summary>
	public static string MakePlainText(string? html) => Convert(html, true, true);

	/// <summary>The text of an HTML document or fragment; with <paramref name="includeLinks"/> links add their address.</summary>
	public static string MakePlainText(string? html, bool includeLinks) => Convert(html, includeLinks, true);

	/// <summary>The text of the HTML, links as their text only.</summary>
	public static string MakePlainTextWithoutLinks(string? html) => Convert(html, false, true);

	/// <summary>The text of the HTML; with <paramref name="includeLinks"/> links add their address; with <paramref name="removeSignature"/> the signature block (the element with id "signature") is left out.</summary>
	public static string MakePlainTextFromHtml(this string? html, bool includeLinks = false, bool removeSignature = false)
		=> Convert(removeSignature ? RemoveSignatureElement(html) : html, includeLinks, true);

	/// <summary>The HTML without the element whose id is "signature" (with everything in it).</summary>
	private static string? RemoveSignatureElement(string? html)
	{
		if (string.IsNullOrEmpty(html))
			return html;
		Match start = Regex.Match(html, "<([a-zA-Z][a-zA-Z0-9]*)\\b[^>]*\\bid\\s*=\\s*[\"']?signature[\"']?[^>]*>", RegexOptions.IgnoreCase);
		if (!start.Success)
			return html;
		string tag = start.Groups[1].Value;
		var tags = new Regex("<(/?)" + Regex.Escape(tag) + "\\b[^>]*?(/?)>", RegexOptions.IgnoreCase);
		int depth = 0;
		for (Match m = tags.Match(html, start.Index); m.Success; m = m.NextMatch())
		{
			if (m.Groups[2].Value == "/")
				continue;
			depth += m.Groups[1].Value == "/" ? -1 : 1;
			if (depth == 0)
				return html.Remove(start.Index, m.Index + m.Length - start.Index);
		}
		return html.Substring(0, start.Index);
	}

	/// <summary>The HTML as plain text, put back into a document that shows it as such (line breaks kept, no formatting).</summary>
	public static string MakePlainHtml(string? html)
		=> "<html><head><meta charset=\"utf-8\"></head><body>" + MakePlainHtmlFragment(html) + "</body></html>";

	/// <summary>The HTML read from the stream (UTF-8) as plain text, put back into a document that shows it as such, with the style sheets in its head.</summary>
	public static string MakePlainHtml(Stream html, IEnumerable<string> styleSheets)
	{
		string text;
		using (var reader = new StreamReader(html, Encoding.UTF8, true, 4096, true))
			text = reader.ReadToEnd();
		var styles = new StringBuilder();
		foreach (string css in styleSheets ?? Enumerable.Empty<string>())
			styles.Append("<style type=\"text/css\">").Append(css).Append("</style>");
		return "<html><head><meta charset=\"utf-8\">" + styles + "</head><body>" + MakePlainHtmlFragment(text) + "</body></html>";
	}

	/// <summary>The HTML as plain text, as an HTML fragment (escaped, line breaks as &lt;br&gt;).</summary>
	public static string MakePlainHtmlFragment(string? html)
	{
		string text = MakePlainText(html);
		return "<div style=\"white-space: pre-wrap\">" + HtmlEscape(text).Replace("\r\n", "\n").Replace("\n", "<br>") + "</div>";
	}

	/// <summary>Appends the HTML fragment to <paramref name="result"/> with the addresses in its text turned into links (text inside links and tags left alone).</summary>
	public static void MakeLinksInHtmlFragment(StringBuilder result, string? html)
	{
		if (string.IsNullOrEmpty(html))
			return;
		int position = 0;
		int anchorDepth = 0;
		foreach (Match tag in Tag.Matches(html))
		{
			AppendLinked(result, html!.Substring(position, tag.Index - position), anchorDepth > 0);
			result.Append(tag.Value);
			if (tag.Groups["name"].Value.Equals("a", StringComparison.OrdinalIgnoreCase))
				anchorDepth = Math.Max(0, anchorDepth + (tag.Groups["end"].Success ? -1 : 1));
			position = tag.Index + tag.Length;
		}
		AppendLinked(result, html!.Substring(position), anchorDepth > 0);
	}

	private static void AppendLinked(StringBuilder result, string text, bool insideLink)
	{
		if (insideLink || text.Length == 0)
		{
			result.Append(text);
			return;
		}
		int position = 0;
		foreach (Match match in LinkDetectionRegularExpression.Matches(text))
		{
			result.Append(text, position, match.Index - position);
			string target = WebUtility.HtmlDecode(match.Value);
			if (match.Groups["email"].Success)
				target = "mailto:" + target;
			else if (target.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
				target = "http://" + target;
			result.Append("<a href=\"").Append(HtmlAttributeValueEscape(target)).Append("\">").Append(match.Value).Append("</a>");
			position = match.Index + match.Length;
		}
		result.Append(text, position, text.Length - position);
	}

	private static readonly HashSet<string> BlockElements = new(StringComparer.OrdinalIgnoreCase)
		{ "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "table", "tr", "pre", "address", "center", "form", "section", "article", "header", "footer", "dl", "dt", "dd" };

	private static string Convert(string? html, bool includeLinks, bool includeQuotes)
	{
		if (string.IsNullOrEmpty(html))
			return string.Empty;
		string source = Comments.Replace(DroppedElements.Replace(html!, string.Empty), string.Empty);
		var output = new StringBuilder();
		var line = new StringBuilder();
		int quoteDepth = 0;
		int preDepth = 0;
		var links = new Stack<string?>();
		int position = 0;

		void FlushLine(bool force)
		{
			string text = line.ToString().Trim(' ');
			if (text.Length > 0 || force)
			{
				if (quoteDepth > 0 && includeQuotes)
					output.Append(string.Concat(Enumerable.Repeat("> ", quoteDepth)));
				output.Append(text).Append("\r\n");
			}
			line.Clear();
		}

		void AppendText(string raw)
		{
			string text = WebUtility.HtmlDecode(raw);
			if (preDepth > 0)
			{
				var parts = text.Replace("\r\n", "\n").Split('\n');
				for (int i = 0; i < parts.Length; i++)
				{
					if (i > 0)
						FlushLine(true);
					line.Append(parts[i]);
				}
				return;
			}
			foreach (char c in text)
			{
				if (char.IsWhiteSpace(c) && c != '\u00a0')
				{
					if (line.Length > 0 && line[line.Length - 1] != ' ')
						line.Append(' ');
				}
				else
				{
					line.Append(c == '\u00a0' ? ' ' : c);
				}
			}
		}

		foreach (Match tag in Tag.Matches(source))
		{
			AppendText(source.Substring(position, tag.Index - position));
			position = tag.Index + tag.Length;
			string name = tag.Groups["name"].Value.ToLowerInvariant();
			bool end = tag.Groups["end"].Success;
			switch (name)
			{
				case "br":
					FlushLine(true);
					break;
				case "hr":
					FlushLine(false);
					output.Append(HR_PLAIN_TEXT).Append("\r\n");
					break;
				case "li":
					if (!end)
					{
						FlushLine(false);
						line.Append("* ");
					}
					break;
				case "td":
				case "th":
					if (!end && line.Length > 0)
						line.Append('\t');
					break;
				case "blockquote":
					FlushLine(false);
					quoteDepth = Math.Max(0, quoteDepth + (end ? -1 : 1));
					break;
				case "pre":
					FlushLine(false);
					preDepth = Math.Max(0, preDepth + (end ? -1 : 1));
					break;
				case "img":
					var alt = Regex.Match(tag.Groups["attributes"].Value, @"\balt\s*=\s*(?:""(?<v>[^""]*)""|'(?<v>[^']*)')", RegexOptions.IgnoreCase);
					if (alt.Success && alt.Groups["v"].Value.Length > 0)
						AppendText("[" + alt.Groups["v"].Value + "]");
					break;
				case "a":
					if (!end)
					{
						var href = Href.Match(tag.Groups["attributes"].Value);
						links.Push(href.Success ? WebUtility.HtmlDecode(href.Groups["v"].Value) : null);
						links.Push(line.ToString());
					}
					else if (links.Count >= 2)
					{
						string before = links.Pop()!;
						string? target = links.Pop();
						string linkText = line.Length >= before.Length ? line.ToString().Substring(before.Length).Trim() : string.Empty;
						if (includeLinks && !string.IsNullOrEmpty(target) && !target!.StartsWith("#", StringComparison.Ordinal)
						    && !string.Equals(TrimScheme(target), TrimScheme(linkText), StringComparison.OrdinalIgnoreCase))
							AppendText(" <" + target + ">");
					}
					break;
				default:
					if (BlockElements.Contains(name))
						FlushLine(false);
					break;
			}
		}
		AppendText(source.Substring(position));
		FlushLine(false);

		// No more than one empty line in a row, none at the ends.
		string result = Regex.Replace(output.ToString(), @"(\r\n){3,}", "\r\n\r\n");
		return result.Trim('\r', '\n');
	}

	private static string TrimScheme(string address)
	{
		int colon = address.IndexOf(':');
		string rest = colon > 0 && colon < 8 ? address.Substring(colon + 1).TrimStart('/') : address;
		return rest.TrimEnd('/');
	}

	/// <summary>
	/// The text of the HTML the reader reads, without the quoted parts (blockquote elements with
	/// everything in them); block elements and line breaks end lines.
	/// </summary>
	public static string MakePlainTextNoBlockquote(Sgml.SgmlReader reader)
	{
		var output = new StringBuilder();
		int quoteDepth = 0;
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case System.Xml.XmlNodeType.Element:
					if (string.Equals(reader.Name, "blockquote", StringComparison.OrdinalIgnoreCase))
					{
						if (!reader.IsEmptyElement)
							quoteDepth++;
					}
					else if (quoteDepth == 0 && (string.Equals(reader.Name, "br", StringComparison.OrdinalIgnoreCase) || BlockElements.Contains(reader.Name)))
					{
						output.Append("\r\n");
					}
					break;
				case System.Xml.XmlNodeType.EndElement:
					if (string.Equals(reader.Name, "blockquote", StringComparison.OrdinalIgnoreCase))
						quoteDepth = Math.Max(0, quoteDepth - 1);
					else if (quoteDepth == 0 && BlockElements.Contains(reader.Name))
						output.Append("\r\n");
					break;
				case System.Xml.XmlNodeType.Text:
				case System.Xml.XmlNodeType.Whitespace:
					if (quoteDepth == 0)
						output.Append(Regex.Replace(reader.Value, @"[\s-[\u00a0]]+", " ").Replace('\u00a0', ' '));
					break;
			}
		}
		// No more than one empty line in a row, none at the ends.
		string result = Regex.Replace(output.ToString(), @"[ \t]*(\r\n)[ \t]*", "\r\n");
		result = Regex.Replace(result, @"(\r\n){3,}", "\r\n\r\n");
		return result.Trim('\r', '\n', ' ');
	}
}
