using System.Text;

namespace MailClient.Mail;

/// <summary>A MIME Content-Type: the media type and its parameters (charset, name, ...).</summary>
public class ContentType
{
	private string type = "text";
	private string subtype = "plain";

	public ContentType()
	{
	}

	/// <summary>Reads a Content-Type value such as <c>text/plain; charset=utf-8</c>; an unreadable one gives application/octet-stream.</summary>
	public ContentType(string? value)
	{
		if (!string.IsNullOrWhiteSpace(value) && MimeKit.ContentType.TryParse(value, out var parsed))
		{
			type = parsed.MediaType.ToLowerInvariant();
			subtype = parsed.MediaSubtype.ToLowerInvariant();
			foreach (var parameter in parsed.Parameters)
				Parameters[parameter.Name] = parameter.Value;
		}
		else
		{
			type = "application";
			subtype = "octet-stream";
		}
	}

	public ContentType(string type, string subtype)
	{
		this.type = type.ToLowerInvariant();
		this.subtype = subtype.ToLowerInvariant();
	}

	/// <summary>The top-level type, e.g. "text".</summary>
	public string Type => type;

	/// <summary>The subtype, e.g. "plain".</summary>
	public string Subtype => subtype;

	/// <summary>The full media type, e.g. "text/plain".</summary>
	public string MediaType
	{
		get => type + "/" + subtype;
		set
		{
			int slash = value?.IndexOf('/') ?? -1;
			type = slash > 0 ? value!.Substring(0, slash).Trim().ToLowerInvariant() : (value ?? "application").Trim().ToLowerInvariant();
			subtype = slash > 0 ? value!.Substring(slash + 1).Trim().ToLowerInvariant() : "octet-stream";
		}
	}

	public Dictionary<string, string> Parameters { get; } = new(StringComparer.OrdinalIgnoreCase);

	public string? CharSet
	{
		get => Parameters.TryGetValue("charset", out var value) ? value : null;
		set => SetParameter("charset", value);
	}

	public string? Name
	{
		get => Parameters.TryGetValue("name", out var value) ? value : null;
		set => SetParameter("name", value);
	}

	private void SetParameter(string name, string? value)
	{
		if (value == null)
			Parameters.Remove(name);
		else
			Parameters[name] = value;
	}

	/// <summary>The header value, parameters quoted as needed.</summary>
	public override string ToString()
	{
		var sb = new StringBuilder(MediaType);
		foreach (var parameter in Parameters)
			sb.Append("; ").Append(parameter.Key).Append('=').Append(HeaderParser.QuoteIfNeeded(parameter.Value));
		return sb.ToString();
	}
}
