using System.Collections.Specialized;

namespace MailClient.Common.UI;

/// <summary>
/// The settings kept in a control's Tag text: entries "key=value" separated by ';', each for every
/// platform or, with a "platform:" prefix, for that platform only (e.g. "mac:sel=copy;hidden=true").
/// </summary>
public static class Tag
{
	/// <summary>The entries of the tag text that apply to the platform (none for a null text).</summary>
	public static StringDictionary Parse(string? tag, string platform)
	{
		var values = new StringDictionary();
		if (string.IsNullOrEmpty(tag))
			return values;
		foreach (string part in tag!.Split(';'))
		{
			string entry = part.Trim();
			int colon = entry.IndexOf(':');
			int equals = entry.IndexOf('=');
			if (colon > 0 && (equals < 0 || colon < equals))
			{
				if (!entry.Substring(0, colon).Trim().Equals(platform, StringComparison.OrdinalIgnoreCase))
					continue;
				entry = entry.Substring(colon + 1).Trim();
				equals = entry.IndexOf('=');
			}
			if (equals > 0)
				values[entry.Substring(0, equals).Trim()] = entry.Substring(equals + 1).Trim();
		}
		return values;
	}

	/// <summary>Whether the tag (a tag text) says "hidden=true" for this edition (mac).</summary>
	public static bool IsHidden(object? tag) => Parse(tag as string, "mac")["hidden"] == "true";
}
