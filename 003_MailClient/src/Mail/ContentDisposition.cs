/*
 * Parses a Content-Disposition value through MimeKit into a lowercased disposition and a
 * case-insensitive parameter dictionary, and ToString writes them back as a header value. When
 * parsing fails, the whole trimmed, lowercased value becomes the disposition, with no parameters.
 */
using System.Text;

namespace MailClient.Mail;

/// <summary>A MIME Content-Disposition: inline or attachment, with the file name and other parameters.</summary>
public class ContentDisposition
{
	public const string Attachment = "attachment";

	/// <summary>
	/// Gives "attachment" with no parameters.
	/// </summary>
	public ContentDisposition()
		: this(Attachment)
	{
	}

	/// <summary>Reads a Content-Disposition value such as <c>attachment; filename="a.txt"</c>.</summary>
	public ContentDisposition(string value)
	{
		if (MimeKit.ContentDisposition.TryParse(value ?? string.Empty, out var parsed))
		{
			Disposition = parsed.Disposition.ToLowerInvariant();
			foreach (var parameter in parsed.Parameters)
				Parameters[parameter.Name] = parameter.Value;
		}
		else
		{
			// For a null value the fallback is "attachment".
			Disposition = (value ?? Attachment).Trim().ToLowerInvariant();
		}
	}

	/// <summary>"inline" or "attachment" (or another token).</summary>
	public string Disposition { get; set; }

	public bool Inline => string.Equals(Disposition, "inline", StringComparison.OrdinalIgnoreCase);

	public Dictionary<string, string> Parameters { get; } = new(StringComparer.OrdinalIgnoreCase);

	public string? FileName
	{
		get => Parameters.TryGetValue("filename", out var value) ? value : null;
		set
		{
			if (value == null)
				Parameters.Remove("filename");
			else
				Parameters["filename"] = value;
		}
	}

	public override string ToString()
	{
		var sb = new StringBuilder(Disposition);
		foreach (var parameter in Parameters)
			sb.Append("; ").Append(parameter.Key).Append('=').Append(HeaderParser.QuoteIfNeeded(parameter.Value));
		return sb.ToString();
	}
}
