/*
 * Turns raw text into logical content lines and splits each into name, parameters and value.
 * ContentLineReader joins folded lines and vCard 2.1 quoted-printable soft breaks, keeping one
 * look-ahead line in pending that EndOfStream fills and ReadLine consumes; ContentLine.Parse then
 * splits a single joined line.
 */
using System.Text;
using MailClient.VObject.Properties;

namespace MailClient.VObject;

/// <summary>Reads the content lines of a vCard/iCalendar text, unfolding continued lines.</summary>
internal sealed class ContentLineReader
{
	private readonly TextReader reader;
	private string? pending;

	public ContentLineReader(TextReader reader)
	{
		this.reader = reader;
	}

	public bool EndOfStream
	{
		get
		{
			// Blank lines are skipped here; the first non-blank line stays in pending so the next
			// ReadLine returns it.
			while (pending == null || pending.Trim().Length == 0)
			{
				pending = reader.ReadLine();
				if (pending == null)
					return true;
			}
			return false;
		}
	}

	public string? ReadLine()
	{
		string? line = pending ?? reader.ReadLine();
		pending = null;
		if (line == null)
			return null;
		var sb = new StringBuilder(line);
		while (true)
		{
			int next = reader.Peek();
			// Peek gives -1 at the end of input, which stops the loop; a continuation line's
			// leading space or tab is dropped when it is appended.
			if (next != ' ' && next != '\t')
				break;
			string? continuation = reader.ReadLine();
			if (continuation == null)
				break;
			sb.Append(continuation, 1, continuation.Length - 1);
		}
		// vCard 2.1 quoted-printable soft line breaks continue on the next line.
		while (sb.Length > 0 && sb[sb.Length - 1] == '=' && sb.ToString().IndexOf("QUOTED-PRINTABLE", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			string? continuation = reader.ReadLine();
			if (continuation == null)
				break;
			// The trailing '=' is removed and the next line appended as is; the check looks for
			// QUOTED-PRINTABLE anywhere in the joined text.
			sb.Length--;
			sb.Append(continuation);
		}
		return sb.ToString();
	}

	/// <summary>Skips lines up to the END line of the component being read, after a broken one.</summary>
	public void SkipTo(string endLine)
	{
		string? line;
		while ((line = ReadLine()) != null)
		{
			if (line.Trim().Equals(endLine, StringComparison.OrdinalIgnoreCase))
				return;
		}
	}
}

/// <summary>One content line: NAME;PARAM=value:value.</summary>
internal sealed class ContentLine
{
	public string Name = string.Empty;
	public List<Parameter> Parameters = new();
	public string RawValue = string.Empty;

	public static ContentLine Parse(string line)
	{
		var result = new ContentLine();
		int i = 0;
		int n = line.Length;
		while (i < n && line[i] != ';' && line[i] != ':')
			i++;
		if (i == n)
			throw new FormatException($"'{line}' is not a content line.");
		result.Name = line.Substring(0, i).Trim().ToUpperInvariant();
		// A group prefix is dropped, so ITEM1.TEL is named TEL.
		int dot = result.Name.IndexOf('.');
		if (dot >= 0)
			result.Name = result.Name.Substring(dot + 1);

		while (i < n && line[i] == ';')
		{
			i++;
			int start = i;
			while (i < n && line[i] != '=' && line[i] != ';' && line[i] != ':')
				i++;
			string name = line.Substring(start, i - start).Trim().ToUpperInvariant();
			var values = new List<string>();
			if (i < n && line[i] == '=')
			{
				i++;
				while (true)
				{
					var value = new StringBuilder();
					// Quoted values keep commas, semicolons and colons, and the closing quote is
					// stepped over. Example: X;A="p,q";B=r,s:v gives A with the single value p,q,
					// B with r and s, and raw value v.
					if (i < n && line[i] == '"')
					{
						i++;
						while (i < n && line[i] != '"')
							value.Append(line[i++]);
						i++;
					}
					else
					{
						while (i < n && line[i] != ',' && line[i] != ';' && line[i] != ':')
							value.Append(line[i++]);
					}
					values.Add(value.ToString());
					if (i < n && line[i] == ',')
					{
						i++;
						continue;
					}
					break;
				}
			}
			else
			{
				// vCard 2.1 bare parameters such as ;WORK or ;QUOTED-PRINTABLE.
				values.Add(name);
				name = name is "QUOTED-PRINTABLE" or "BASE64" or "8BIT" or "7BIT" ? "ENCODING" : "TYPE";
			}
			result.Parameters.Add(new Parameter(name, values));
		}

		if (i >= n || line[i] != ':')
			throw new FormatException($"'{line}' is not a content line.");
		// Everything after the first colon outside quotes is kept, still escaped, as the raw
		// value.
		result.RawValue = line.Substring(i + 1);
		return result;
	}
}
