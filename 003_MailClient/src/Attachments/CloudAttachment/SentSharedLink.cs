/*
 * Carries a shared cloud link in a message header field and reads it back. ToMailHeaderValue
 * writes the link in angle brackets, then provider and filename parameters, quoted where the
 * header parser needs it. It adds optional expiry and protected parameters and RFC 2047-encodes
 * the result. FromMailHeaderValue reverses this and returns null when the text does not start with
 * an absolute link in angle brackets.
 */
using System.Globalization;

namespace MailClient.Attachments.CloudAttachment;

/// <summary>
/// A cloud link as it travels with a message, in a Document-Reference header field:
/// <c>&lt;link&gt;; provider="..."; filename="..."; expires=...; protected=1</c>.
/// </summary>
public class SentSharedLink
{
	public SentSharedLink(string provider, string filename, Uri link, DateTime? expirationDate, bool passwordProtected)
	{
		Provider = provider;
		Filename = filename;
		Link = link;
		ExpirationDate = expirationDate;
		PasswordProtected = passwordProtected;
	}

	/// <summary>The name of the cloud storage service.</summary>
	public string Provider { get; }

	public string Filename { get; }

	public Uri Link { get; }

	public DateTime? ExpirationDate { get; }

	public bool PasswordProtected { get; }

	public SentSharedLink Clone() => new(Provider, Filename, Link, ExpirationDate, PasswordProtected);

	public string ToMailHeaderValue()
	{
		string value = $"<{Link.AbsoluteUri}>; provider={Mail.HeaderParser.QuoteIfNeeded(Provider)}; filename={Mail.HeaderParser.QuoteIfNeeded(Filename)}";
		// The expiry is written in UTC with a trailing Z, so reading it back with AssumeUniversal
		// gives the same instant.
		if (ExpirationDate.HasValue)
			value += "; expires=" + ExpirationDate.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
		if (PasswordProtected)
			value += "; protected=1";
		return Mail.MailHeaderDictionary.EncodeRfc2047Value(value);
	}

	/// <summary>Reads a Document-Reference value; null when it holds no valid link.</summary>
	public static SentSharedLink? FromMailHeaderValue(string? value)
	{
		string text = Mail.MailHeaderDictionary.DecodeRfc2047Value(value).Trim();
		if (!text.StartsWith("<", StringComparison.Ordinal))
			return null;
		int close = text.IndexOf('>');
		// The link is the trimmed text between the leading '<' and the first '>'; a missing '>' or
		// a relative address gives null.
		if (close < 0 || !Uri.TryCreate(text.Substring(1, close - 1).Trim(), UriKind.Absolute, out var link))
			return null;

		var rest = text.AsSpan(close + 1);
		var parser = new Mail.HeaderParser(ref rest);
		var parameters = parser.ReadParameters();
		parameters.TryGetValue("provider", out var provider);
		parameters.TryGetValue("filename", out var filename);
		DateTime? expires = parameters.TryGetValue("expires", out var expiresText)
		                    && DateTime.TryParse(expiresText, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date)
			? date
			: null;
		// Any value other than exactly "1" reads as not protected.
		bool passwordProtected = parameters.TryGetValue("protected", out var protectedText) && protectedText == "1";
		// Without a filename parameter, the last segment of the link's path is used, e.g.
		// report.pdf for a path ending in /docs/report.pdf.
		return new SentSharedLink(provider ?? "Cloud", filename ?? Path.GetFileName(link.LocalPath), link, expires, passwordProtected);
	}
}
