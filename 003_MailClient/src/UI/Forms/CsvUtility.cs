using System.Text;

namespace MailClient.UI.Forms;

/// <summary>
/// Splitting of separated values with quoting.
/// </summary>
public static class CsvUtility
{
	/// <summary>
	/// Splits <paramref name="text"/> at <paramref name="separator"/>, except inside parts quoted
	/// with <paramref name="quote"/>; a doubled quote inside quotes stands for one quote. The
	/// quotes themselves are removed.
	/// </summary>
	public static string[] Split(string text, char separator, char quote, StringSplitOptions options)
	{
		var parts = new List<string>();
		if (text == null)
			return parts.ToArray();

		var current = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == quote)
			{
				if (quoted && i + 1 < text.Length && text[i + 1] == quote)
				{
					current.Append(quote);
					i++;
				}
				else
				{
					quoted = !quoted;
				}
			}
			else if (c == separator && !quoted)
			{
				Add(parts, current.ToString(), options);
				current.Clear();
			}
			else
			{
				current.Append(c);
			}
		}
		Add(parts, current.ToString(), options);
		return parts.ToArray();
	}

	private static void Add(List<string> parts, string part, StringSplitOptions options)
	{
		if (options == StringSplitOptions.RemoveEmptyEntries && part.Trim().Length == 0)
			return;
		parts.Add(part.Trim());
	}
}
