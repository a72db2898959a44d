using System.Text;
using MailClient.VObject.Values;

namespace MailClient.VObject.Properties;

/// <summary>A property with a text value (or a comma-separated list of texts, as CATEGORIES).</summary>
public class TextProperty : Property
{
	public TextProperty(string name, IEnumerable<Parameter>? parameters, string rawValue)
		: base(name, parameters, rawValue)
	{
	}

	/// <summary>A property holding <paramref name="text"/>.</summary>
	public TextProperty(string name, string text)
		: base(name, null, Escape(text))
	{
	}

	/// <summary>The whole value, unescaped.</summary>
	public string Text
	{
		get => Unescape(RawValue);
		set => RawValue = Escape(value ?? string.Empty);
	}

	public override IReadOnlyList<Value> Values
		=> SplitUnescaped(RawValue, ',').Select(v => (Value)new Text(Unescape(v))).ToList();

	/// <summary>Escapes backslashes, commas, semicolons and line breaks.</summary>
	public static string Escape(string text)
		=> text.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");

	public static string Unescape(string text)
	{
		var sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '\\' && i + 1 < text.Length)
			{
				char next = text[++i];
				sb.Append(next is 'n' or 'N' ? "\n" : next.ToString());
			}
			else
			{
				sb.Append(text[i]);
			}
		}
		return sb.ToString();
	}

	/// <summary>Splits at separators not escaped by a backslash; the parts stay escaped.</summary>
	internal static List<string> SplitUnescaped(string text, char separator)
	{
		var parts = new List<string>();
		int start = 0;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '\\')
				i++;
			else if (text[i] == separator)
			{
				parts.Add(text.Substring(start, i - start));
				start = i + 1;
			}
		}
		parts.Add(text.Substring(start));
		return parts;
	}
}
