/*
 * Holds one parameter as an upper-cased name with its values, and writes it back as NAME=v1,v2
 * with quoting where a value needs it.
 */
using System.Text;

namespace MailClient.VObject.Properties;

/// <summary>A property parameter (e.g. TYPE=WORK, CN="Jane"), with one or more values.</summary>
public class Parameter
{
	public Parameter(string name, string value)
		: this(name, new[] { value })
	{
	}

	public Parameter(string name, IEnumerable<string> values)
	{
		Name = name.ToUpperInvariant();
		Values = values.ToList();
	}

	public string Name { get; }

	public IReadOnlyList<string> Values { get; }

	/// <summary>The values joined by commas.</summary>
	public string Value => string.Join(",", Values);

	public override string ToString()
	{
		var sb = new StringBuilder(Name).Append('=');
		for (int i = 0; i < Values.Count; i++)
		{
			if (i > 0)
				sb.Append(',');
			string value = Values[i];
			// A value holding ':', ';' or ',' is wrapped in double quotes, and its own double
			// quotes become single quotes so the wrapping quotes still bound it; e.g. Smith, Jane
			// is written as "Smith, Jane".
			bool quote = value.IndexOfAny(new[] { ':', ';', ',' }) >= 0;
			sb.Append(quote ? "\"" + value.Replace("\"", "'") + "\"" : value);
		}
		return sb.ToString();
	}
}
