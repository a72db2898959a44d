using System.Text;

namespace MailClient.Mail;

/// <summary>
/// Reads parameter lists from a header value: groups of <c>name=value</c> pairs joined by ';',
/// the groups separated by ','. Values may be quoted.
/// </summary>
public ref struct HeaderParser
{
	private ReadOnlySpan<char> text;

	public HeaderParser(ref ReadOnlySpan<char> value)
	{
		text = value;
	}

	/// <summary>Reads the next group; an empty dictionary once the value is used up.</summary>
	public Dictionary<string, string> ReadParameters()
	{
		var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		while (true)
		{
			SkipWhiteSpace();
			if (text.IsEmpty)
				return parameters;
			if (text[0] == ',')
			{
				text = text.Slice(1);
				if (parameters.Count > 0)
					return parameters;
				continue;
			}
			if (text[0] == ';')
			{
				text = text.Slice(1);
				continue;
			}

			string name = ReadToken();
			SkipWhiteSpace();
			string value = string.Empty;
			if (!text.IsEmpty && text[0] == '=')
			{
				text = text.Slice(1);
				SkipWhiteSpace();
				value = !text.IsEmpty && text[0] == '"' ? ReadQuoted() : ReadToken();
			}
			if (name.Length > 0)
				parameters[name] = value;
			else if (!text.IsEmpty && text[0] != ';' && text[0] != ',')
				text = text.Slice(1);
		}
	}

	private void SkipWhiteSpace()
	{
		int i = 0;
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		text = text.Slice(i);
	}

	private string ReadToken()
	{
		int i = 0;
		while (i < text.Length && text[i] != '=' && text[i] != ';' && text[i] != ',')
			i++;
		string token = text.Slice(0, i).ToString().Trim();
		text = text.Slice(i);
		return token;
	}

	private string ReadQuoted()
	{
		var sb = new StringBuilder();
		int i = 1;
		for (; i < text.Length && text[i] != '"'; i++)
		{
			if (text[i] == '\\' && i + 1 < text.Length)
				i++;
			sb.Append(text[i]);
		}
		text = text.Slice(Math.Min(i + 1, text.Length));
		return sb.ToString();
	}

	/// <summary>Quotes a parameter value when it holds characters a MIME token may not.</summary>
	public static string QuoteIfNeeded(string value)
	{
		const string specials = "()<>@,;:\\\"/[]?= \t";
		if (value.Length != 0 && value.IndexOfAny(specials.ToCharArray()) < 0 && value.All(c => c > ' ' && c < 127))
			return value;
		return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
	}
}
