using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MailClient.Settings;

namespace MailClient.UI;

/// <summary>
/// Text helpers shared by the views: reply and forward subjects, file sizes, links in plain text
/// and the check for links whose text names another address than they lead to.
/// </summary>
public static class BaseTextHelpers
{
	private static readonly Regex linkRegex = new Regex(
		@"(?<url>\b(?:https?|ftp)://[^\s<>""']+[^\s<>""'.,;:!?)\]])|(?<www>\bwww\.[^\s<>""']+[^\s<>""'.,;:!?)\]])|(?<mail>\b[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}\b)",
		RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

	private static readonly Regex hostLikeRegex = new Regex(
		@"^(?:(?:https?|ftp)://)?(?:www\.)?(?<host>[a-z0-9\-]+(?:\.[a-z0-9\-]+)*\.[a-z]{2,})(?:[:/?#].*)?$",
		RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

	/// <summary>
	/// The subject of a reply to a message with <paramref name="subject"/>.
	/// </summary>
	public static string GenerateReplySubject(string? subject, SubjectStyleOptions style)
	{
		return GenerateSubject(subject, style, true);
	}

	/// <summary>
	/// The subject of a forward of a message with <paramref name="subject"/>.
	/// </summary>
	public static string GenerateForwardSubject(string? subject, SubjectStyleOptions style)
	{
		return GenerateSubject(subject, style, false);
	}

	private static string GenerateSubject(string? subject, SubjectStyleOptions style, bool reply)
	{
		string text = (subject ?? string.Empty).Trim();
		string prefix = style == SubjectStyleOptions.Localized ? GetLocalizedPrefix(reply) : (reply ? "Re:" : "Fwd:");

		if (style == SubjectStyleOptions.Repeated)
			return prefix + " " + text;

		// Standard and localized: one prefix, however often the message went back and forth.
		var structured = new StructuredSubject(text);
		return prefix + " " + structured.BaseSubject + structured.Suffix;
	}

	/// <summary>
	/// The reply or forward prefix that mail programs use in the user's language.
	/// </summary>
	private static string GetLocalizedPrefix(bool reply)
	{
		switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
		{
			case "de": return reply ? "AW:" : "WG:";
			case "fr": return reply ? "RE :" : "TR :";
			case "es": return reply ? "RE:" : "RV:";
			case "it": return reply ? "R:" : "I:";
			case "nl": return reply ? "Antw:" : "Doorst:";
			case "sv":
			case "da":
			case "nb":
			case "no": return reply ? "SV:" : "VS:";
			case "fi": return reply ? "VS:" : "VL:";
			case "pl": return reply ? "Odp:" : "PD:";
			default: return reply ? "Re:" : "Fwd:";
		}
	}

	/// <summary>
	/// A file size for people: "512 B", "1.5 KB", "3.2 MB", "1.1 GB".
	/// </summary>
	public static string SizeToString(long size)
	{
		return SizeToString(size, true);
	}

	/// <summary>
	/// A file size for people; without the unit the size is given in kilobytes (for texts such as
	/// "{0} of {1} KB").
	/// </summary>
	public static string SizeToString(long size, bool withUnit)
	{
		if (!withUnit)
			return Math.Ceiling(size / 1024.0).ToString("N0", CultureInfo.CurrentCulture);

		if (size < 1024)
			return size.ToString(CultureInfo.CurrentCulture) + " B";
		string[] units = { "KB", "MB", "GB", "TB" };
		double value = size;
		int unit = -1;
		do
		{
			value /= 1024;
			unit++;
		}
		while (value >= 1024 && unit < units.Length - 1);
		return value.ToString(value < 10 ? "0.#" : "0", CultureInfo.CurrentCulture) + " " + units[unit];
	}

	/// <summary>
	/// Plain text as HTML in which web addresses and e-mail addresses are links; line breaks are
	/// kept.
	/// </summary>
	public static string DetectAndReplaceLinks(this string? text)
	{
		if (string.IsNullOrEmpty(text))
			return string.Empty;

		var sb = new StringBuilder();
		int last = 0;
		foreach (Match m in linkRegex.Matches(text))
		{
			sb.Append(EncodeText(text.Substring(last, m.Index - last)));
			string href = m.Groups["url"].Success ? m.Value
				: m.Groups["www"].Success ? "http://" + m.Value
				: "mailto:" + m.Value;
			sb.Append("<a href=\"").Append(WebUtility.HtmlEncode(href)).Append("\">")
				.Append(WebUtility.HtmlEncode(m.Value)).Append("</a>");
			last = m.Index + m.Length;
		}
		sb.Append(EncodeText(text.Substring(last)));
		return sb.ToString();
	}

	private static string EncodeText(string text)
	{
		return WebUtility.HtmlEncode(text).Replace("\r\n", "<br>").Replace("\n", "<br>").Replace("\r", "<br>");
	}

	/// <summary>
	/// True when the text of a link looks like a web address of another site than the link leads
	/// to (a common phishing trick); <paramref name="warningUrl"/> is then the real target.
	/// </summary>
	public static bool ShouldShowAntiphishingLinkWarning(string url, string text, out string warningUrl)
	{
		warningUrl = string.Empty;
		if (string.IsNullOrWhiteSpace(url) || string.IsNullOrWhiteSpace(text))
			return false;
		if (!Uri.TryCreate(url.Trim(), UriKind.Absolute, out var target) || (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps))
			return false;

		var shown = hostLikeRegex.Match(text.Trim());
		if (!shown.Success)
			return false;

		string shownHost = shown.Groups["host"].Value.ToLowerInvariant();
		string realHost = target.Host.ToLowerInvariant();
		if (realHost.StartsWith("www.", StringComparison.Ordinal))
			realHost = realHost.Substring(4);

		// The same host or a subdomain of the shown one is fine.
		if (realHost == shownHost || realHost.EndsWith("." + shownHost, StringComparison.Ordinal))
			return false;

		warningUrl = url;
		return true;
	}
}
