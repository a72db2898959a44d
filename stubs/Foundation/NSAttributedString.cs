// Stand-in for macOS Foundation's NSAttributedString: text read from a document. Documents are
// read as RTF, HTML (through HtmlAgilityPack) or plain text; the text is kept without attributes.
using System.Text;
using System.Text.RegularExpressions;

namespace Foundation;

public class NSAttributedString : NSObject
{
	public NSAttributedString(string str)
	{
		Value = str ?? string.Empty;
	}

	/// <summary>
	/// Reads the document; the text is empty with an error when it is not RTF, HTML or text.
	/// </summary>
	public NSAttributedString(NSData data, NSAttributedStringDocumentAttributes options, out NSDictionary resultDocumentAttributes, out NSError? error)
	{
		resultDocumentAttributes = new NSDictionary();
		error = null;
		var bytes = data.ToArray();
		var text = Decode(bytes);
		if (text == null)
		{
			Value = string.Empty;
			error = new NSError(new NSString("NSCocoaErrorDomain"), 259, new NSDictionary(NSError.LocalizedDescriptionKey, new NSString("The file couldn't be opened because it isn't in the correct format.")));
			return;
		}
		if (text.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
		{
			Value = RtfToText(text);
		}
		else if (Regex.IsMatch(text, @"^\s*(<!DOCTYPE\s+html|<html|<head|<body)", RegexOptions.IgnoreCase))
		{
			var document = new HtmlAgilityPack.HtmlDocument();
			document.LoadHtml(text);
			Value = HtmlAgilityPack.HtmlEntity.DeEntitize(document.DocumentNode.InnerText);
		}
		else
		{
			Value = text;
		}
	}

	public string Value { get; }

	public override string ToString() => Value;

	private static string? Decode(byte[] bytes)
	{
		try
		{
			return new UTF8Encoding(false, true).GetString(bytes).TrimStart('\uFEFF');
		}
		catch (DecoderFallbackException)
		{
			// Neither UTF-8 nor text with NUL bytes.
			return bytes.Contains((byte)0) ? null : Encoding.GetEncoding("iso-8859-1").GetString(bytes);
		}
	}

	/// <summary>
	/// The text of an RTF document: control words dropped, \par and \line as line breaks, \'hh
	/// and \uN as characters, ignorable destinations and font, color and style tables skipped.
	/// </summary>
	private static string RtfToText(string rtf)
	{
		var result = new StringBuilder();
		var skipDepth = new Stack<bool>();
		bool skipping = false;
		int ucSkip = 0;
		for (int i = 0; i < rtf.Length; i++)
		{
			char c = rtf[i];
			switch (c)
			{
				case '{':
					skipDepth.Push(skipping);
					break;
				case '}':
					skipping = skipDepth.Count > 0 && skipDepth.Pop();
					break;
				case '\\':
					if (i + 1 >= rtf.Length)
					{
						break;
					}
					char next = rtf[i + 1];
					if (next == '\\' || next == '{' || next == '}')
					{
						if (!skipping) result.Append(next);
						i++;
					}
					else if (next == '\'' && i + 3 < rtf.Length)
					{
						if (!skipping) result.Append(Encoding.GetEncoding("iso-8859-1").GetString(new[] { Convert.ToByte(rtf.Substring(i + 2, 2), 16) }));
						i += 3;
					}
					else if (next == '*')
					{
						skipping = true;
						i++;
					}
					else
					{
						var match = Regex.Match(rtf.Substring(i + 1), @"^([a-zA-Z]+)(-?\d+)? ?");
						if (!match.Success)
						{
							i++;
							break;
						}
						var word = match.Groups[1].Value;
						i += match.Length;
						switch (word)
						{
							case "par":
							case "line":
								if (!skipping) result.Append('\n');
								break;
							case "tab":
								if (!skipping) result.Append('\t');
								break;
							case "uc":
								ucSkip = int.Parse(match.Groups[2].Value);
								break;
							case "u":
								if (!skipping) result.Append((char)(short)int.Parse(match.Groups[2].Value));
								i += ucSkip;
								break;
							case "fonttbl":
							case "colortbl":
							case "stylesheet":
							case "info":
							case "pict":
								skipping = true;
								break;
						}
					}
					break;
				case '\r':
				case '\n':
					break;
				default:
					if (!skipping) result.Append(c);
					break;
			}
		}
		return result.ToString().Trim();
	}
}
