/*
 * Models one content line NAME;params:value. The constructor upper-cases the name, copies the
 * parameters and undoes a quoted-printable transfer encoding into the escaped raw value. The
 * subclass that Create picks for a name then reads that value into typed values. ToContentLine
 * writes the line back. Because the raw value is kept decoded, the ENCODING=QUOTED-PRINTABLE
 * parameter is left out on output.
 */
using System.Text;
using MailClient.VObject.CalendarProperties;
using MailClient.VObject.Values;

namespace MailClient.VObject.Properties;

/// <summary>A property of a component (NAME;params:value), with its value read into typed values.</summary>
public class Property
{
	public Property(string name, IEnumerable<Parameter>? parameters, string rawValue)
	{
		Name = name.ToUpperInvariant();
		// The parameters are copied into a new list, so SetParameter changes this list and not the
		// caller's sequence; null gives an empty list.
		Parameters = new List<Parameter>(parameters ?? Enumerable.Empty<Parameter>());
		// Parameters must be set before this call, because DecodeTransfer reads ENCODING and
		// CHARSET from them.
		RawValue = DecodeTransfer(rawValue ?? string.Empty);
	}

	public string Name { get; }

	public List<Parameter> Parameters { get; }

	/// <summary>The value as written (escaped), after undoing a vCard 2.1 quoted-printable encoding.</summary>
	public string RawValue { get; protected set; }

	/// <summary>The values the property holds.</summary>
	public virtual IReadOnlyList<Value> Values => new Value[] { new Text(RawValue) };

	/// <summary>The first value; null when there is none.</summary>
	public Value? Value => Values.Count > 0 ? Values[0] : null;

	/// <summary>The first value of the parameter; null when it is absent.</summary>
	public string? GetParameter(string name)
		=> Parameters.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Values.FirstOrDefault();

	public void SetParameter(string name, string? value)
	{
		// Every parameter of that name, in any letter case, is removed before at most one new one
		// is added, so a null value only removes.
		Parameters.RemoveAll(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		if (value != null)
			Parameters.Add(new Parameter(name, value));
	}

	/// <summary>The property as a content line (unfolded).</summary>
	public string ToContentLine()
	{
		var sb = new StringBuilder(Name);
		foreach (var parameter in Parameters)
		{
			if (parameter.Name == "ENCODING" && parameter.Value.Equals("QUOTED-PRINTABLE", StringComparison.OrdinalIgnoreCase))
				continue;
			sb.Append(';').Append(parameter);
		}
		return sb.Append(':').Append(RawValue).ToString();
	}

	private static readonly HashSet<string> StructuredNames = new(StringComparer.OrdinalIgnoreCase) { "N", "ADR", "ORG", "GENDER", "REQUEST-STATUS", "CLIENTPIDMAP" };
	private static readonly HashSet<string> UriNames = new(StringComparer.OrdinalIgnoreCase) { "URL", "SOURCE", "IMPP", "FBURL", "CALURI", "CALADRURI", "TZURL", "MEMBER" };
	private static readonly HashSet<string> DateTimeNames = new(StringComparer.OrdinalIgnoreCase)
		{ "DTSTART", "DTEND", "DUE", "DTSTAMP", "CREATED", "LAST-MODIFIED", "RECURRENCE-ID", "COMPLETED", "REV", "BDAY", "ANNIVERSARY" };

	/// <summary>Makes a property of the class that stands for its name.</summary>
	public static Property Create(string name, IEnumerable<Parameter>? parameters, string rawValue)
	{
		name = name.ToUpperInvariant();
		// The four calendar names get their own classes first. X- names are caught next, before
		// the set lookups, so a name like X-DTSTART stays text.
		switch (name)
		{
			case "METHOD":
				return new Method(rawValue, parameters);
			case "PRODID":
				return new ProdId(rawValue, parameters);
			case "ORGANIZER":
				return new Organizer(rawValue, parameters);
			case "ATTENDEE":
				return new Attendee(rawValue, parameters);
		}
		if (name.StartsWith("X-", StringComparison.Ordinal))
			return new XProperty(name, parameters, rawValue);
		// A date-time name whose value fails TryParseValue falls through the structured and URI
		// checks and ends as a plain TextProperty.
		if (DateTimeNames.Contains(name) && DateTimeProperty.TryParseValue(rawValue, parameters, out _))
			return new DateTimeProperty(name, parameters, rawValue);
		if (StructuredNames.Contains(name))
			return new StructuredTextProperty(name, parameters, rawValue);
		if (UriNames.Contains(name))
			return new UriProperty(name, parameters, rawValue);
		return new TextProperty(name, parameters, rawValue);
	}

	private string DecodeTransfer(string value)
	{
		string? encoding = Parameters.FirstOrDefault(p => p.Name == "ENCODING")?.Value;
		if (encoding == null || !encoding.Equals("QUOTED-PRINTABLE", StringComparison.OrdinalIgnoreCase))
			return value;
		var bytes = new List<byte>();
		for (int i = 0; i < value.Length; i++)
		{
			// An escape needs '=' followed by two hex digits, so "=3D" gives byte 0x3D and skips
			// two characters. A lone '=' or a '=' near the end is kept as it is.
			if (value[i] == '=' && i + 2 < value.Length && System.Uri.IsHexDigit(value[i + 1]) && System.Uri.IsHexDigit(value[i + 2]))
			{
				bytes.Add(Convert.ToByte(value.Substring(i + 1, 2), 16));
				i += 2;
			}
			else
			{
				bytes.Add((byte)value[i]);
			}
		}
		// The collected bytes are read in the encoding named by the CHARSET parameter and then
		// escaped again, so RawValue keeps the same escaped form as values that were never
		// encoded.
		var charset = Mail.CharsetEncoding.GetEncoding(GetParameter("CHARSET"));
		return TextProperty.Escape(charset.GetString(bytes.ToArray()));
	}

	public override string ToString() => ToContentLine();
}
