using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MailClient.Settings;

namespace MailClient.Utils;

/// <summary>
/// Text helpers: subjects of replies and forwards, sizes in words, links in text.
/// </summary>
public static class BaseTextHelpers
{
	private static readonly string[] KnownReplyPrefixes = { "Re:", "RE:", "Aw:", "AW:", "Sv:", "Antw:" };
	private static readonly string[] KnownForwardPrefixes = { "Fwd:", "FWD:", "Fw:", "FW:", "Wg:", "WG:", "Tr:", "TR:" };

	private static readonly Regex LinkRegex = new Regex(@"\b(?:(?:https?|ftp)://|www\.)[^\s<>""']+[^\s<>""'.,;:!?)\]]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
	private static readonly Regex TagRegex = new Regex(@"(<[^>]*>)", RegexOptions.Compiled);

	/// <summary>
	/// The subject of a reply: the prefix added once (Standard), on every reply (Repeated), or in
	/// the user's language (Localized).
	/// </summary>
	public static string GenerateReplySubject(this string? subject, SubjectStyleOptions style) =>
		AddPrefix(subject, style == SubjectStyleOptions.Localized ? Resources.Utils.ReplyPrefix : "Re:", KnownReplyPrefixes, style);

	/// <summary>
	/// The subject of a forward (see GenerateReplySubject).
	/// </summary>
	public static string GenerateForwardSubject(this string? subject, SubjectStyleOptions style) =>
		AddPrefix(subject, style == SubjectStyleOptions.Localized ? Resources.Utils.ForwardPrefix : "Fwd:", KnownForwardPrefixes, style);

	private static string AddPrefix(string? subject, string prefix, string[] knownPrefixes, SubjectStyleOptions style)
	{
		string text = (subject ?? string.Empty).Trim();
		if (style != SubjectStyleOptions.Repeated && (text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || knownPrefixes.Any(p => text.StartsWith(p, StringComparison.OrdinalIgnoreCase))))
			return text;
		return text.Length == 0 ? prefix : prefix + " " + text;
	}

	/// <summary>
	/// A size in bytes in words ("12.5 MB"); without precise, rounded to whole units.
	/// </summary>
	public static string SizeToString(long size, bool precise = true)
	{
		string format = precise ? "0.#" : "0";
		if (size < 1024)
			return string.Format(Resources.Utils.SizeBytes, size.ToString(CultureInfo.CurrentCulture));
		if (size < 1024L * 1024)
			return string.Format(Resources.Utils.SizeKilobytes, (size / 1024.0).ToString(format, CultureInfo.CurrentCulture));
		if (size < 1024L * 1024 * 1024)
			return string.Format(Resources.Utils.SizeMegabytes, (size / (1024.0 * 1024)).ToString(format, CultureInfo.CurrentCulture));
		return string.Format(Resources.Utils.SizeGigabytes, (size / (1024.0 * 1024 * 1024)).ToString(format, CultureInfo.CurrentCulture));
	}

	/// <summary>
	/// The HTML (or plain text) with the addresses written in its text (not in its tags or
	/// links) made links.
	/// </summary>
	public static string DetectAndReplaceLinks(string? html)
	{
		if (string.IsNullOrEmpty(html))
			return html ?? string.Empty;
		var result = new StringBuilder(html!.Length);
		int linkDepth = 0;
		foreach (string part in TagRegex.Split(html))
		{
			if (part.StartsWith("<", StringComparison.Ordinal))
			{
				if (Regex.IsMatch(part, @"^<a[\s>]", RegexOptions.IgnoreCase))
					linkDepth++;
				else if (Regex.IsMatch(part, @"^</a\s*>", RegexOptions.IgnoreCase))
					linkDepth = Math.Max(0, linkDepth - 1);
				result.Append(part);
			}
			else if (linkDepth > 0)
			{
				result.Append(part);
			}
			else
			{
				result.Append(LinkRegex.Replace(part, m =>
				{
					string href = m.Value.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" + m.Value : m.Value;
					return "<a href=\"" + href.Replace("\"", "&quot;") + "\">" + m.Value + "</a>";
				}));
			}
		}
		return result.ToString();
	}

	/// <summary>
	/// The text with every one of <paramref name="chars"/> replaced by <paramref name="replacement"/>;
	/// the default (NUL) replacement removes them.
	/// </summary>
	public static string MultipleCharReplace(string text, char[] chars, char replacement)
	{
		var result = new StringBuilder(text.Length);
		foreach (char c in text)
		{
			if (Array.IndexOf(chars, c) < 0)
				result.Append(c);
			else if (replacement != default)
				result.Append(replacement);
		}
		return result.ToString();
	}
}
