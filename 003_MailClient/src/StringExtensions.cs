using System.Text;

namespace MailClient;

/// <summary>Tests and changes of strings the user interface and the mail code share.</summary>
public static class StringExtensions
{
	public static bool IsNullOrEmpty(this string? text) => string.IsNullOrEmpty(text);

	public static bool NotNullOrEmpty(this string? text) => !string.IsNullOrEmpty(text);

	public static bool IsNullOrEmptyOrWhitespace(this string? text) => string.IsNullOrWhiteSpace(text);

	/// <summary>Whether the text holds nothing but line breaks.</summary>
	public static bool IsNullOrEmptyOrNewlines(this string? text) => string.IsNullOrEmpty(text) || text!.All(c => c == '\r' || c == '\n');

	/// <summary>The text without its access-key marks: a single '&amp;' goes, "&amp;&amp;" becomes '&amp;'.</summary>
	public static string RemoveMnemonic(this string? text)
	{
		if (string.IsNullOrEmpty(text) || text!.IndexOf('&') < 0)
			return text ?? string.Empty;
		var sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '&')
			{
				if (i + 1 < text.Length && text[i + 1] == '&')
				{
					sb.Append('&');
					i++;
				}
				continue;
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	/// <summary>The text with every '&amp;' doubled, so a menu shows it instead of taking it as an access key.</summary>
	public static string EscapeAmpersand(this string? text) => (text ?? string.Empty).Replace("&", "&&");

	public static string FirstLetterUpper(this string? text)
		=> string.IsNullOrEmpty(text) ? text ?? string.Empty : char.ToUpper(text![0], System.Globalization.CultureInfo.CurrentCulture) + text.Substring(1);

	/// <summary>The text without <paramref name="prefix"/> at its start (compared ignoring case), or unchanged.</summary>
	public static string RemovePrefix(this string text, string prefix)
		=> text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? text.Substring(prefix.Length) : text;

	/// <summary>The text cut to at most <paramref name="maxLength"/> characters.</summary>
	public static string Truncate(this string text, int maxLength) => text.Length <= maxLength ? text : text.Substring(0, Math.Max(0, maxLength));

	/// <summary>Whether the text (an access-key marked menu text) holds <paramref name="filter"/>, ignoring case; an empty filter matches everything.</summary>
	public static bool HasFilterMatch(this string? filter, string? text)
		=> string.IsNullOrWhiteSpace(filter) || (text ?? string.Empty).RemoveMnemonic().IndexOf(filter!.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0;

	private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".webp", ".heic", ".svg", ".ico" };

	/// <summary>Whether a file extension (or file name) is that of an image.</summary>
	public static bool IsImage(this string? extensionOrFileName)
	{
		if (string.IsNullOrEmpty(extensionOrFileName))
			return false;
		string extension = extensionOrFileName!.StartsWith(".", StringComparison.Ordinal) ? extensionOrFileName : Path.GetExtension(extensionOrFileName);
		return ImageExtensions.Contains(extension.ToLowerInvariant());
	}

	/// <summary>Splits a command line into its arguments: spaces separate, double quotes group, a backslash escapes a quote.</summary>
	public static List<string> SplitAsCommandLineArgs(this string? commandLine)
	{
		var result = new List<string>();
		if (string.IsNullOrWhiteSpace(commandLine))
			return result;
		var current = new StringBuilder();
		bool quoted = false, any = false;
		string line = commandLine!;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (c == '\\' && i + 1 < line.Length && line[i + 1] == '"')
			{
				current.Append('"');
				i++;
				any = true;
			}
			else if (c == '"')
			{
				quoted = !quoted;
				any = true;
			}
			else if (char.IsWhiteSpace(c) && !quoted)
			{
				if (any)
					result.Add(current.ToString());
				current.Clear();
				any = false;
			}
			else
			{
				current.Append(c);
				any = true;
			}
		}
		if (any)
			result.Add(current.ToString());
		return result;
	}

	public static string HtmlEscape(this string? text) => HtmlConversion.HtmlConversion.HtmlEscape(text);

	public static string HtmlAttributeValueEscape(this string? text) => HtmlConversion.HtmlConversion.HtmlAttributeValueEscape(text);

}
