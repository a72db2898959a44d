/*
 * Models one BEGIN/END block of a vCard or iCalendar text and writes it back out. Load reads the
 * BEGIN line, clears the target and hands the rest to LoadBody, which recurses for each nested
 * BEGIN and uses Create to pick the subclass by name. WriteTo emits BEGIN, then every property,
 * then every nested component, then END, folding each line through WriteLine.
 */
using System.Text;
using MailClient.VObject.Properties;

namespace MailClient.VObject;

/// <summary>
/// A component of a vCard, iCalendar or vNote object (BEGIN:NAME ... END:NAME): its properties and
/// the components nested in it.
/// </summary>
public class Component
{
	public Component(string name)
	{
		// Stored upper-case, so writing produces BEGIN and END names in upper case whatever case
		// the caller gave.
		Name = name.ToUpperInvariant();
	}

	public string Name { get; }

	public PropertyCollection Properties { get; } = new();

	public ComponentCollection Components { get; } = new();

	/// <summary>The object in its text form, lines folded at 75 characters.</summary>
	public string Compose()
	{
		var writer = new StringWriter { NewLine = "\r\n" };
		WriteTo(writer);
		return writer.ToString();
	}

	public void WriteTo(TextWriter writer)
	{
		WriteLine(writer, "BEGIN:" + Name);
		foreach (var property in Properties)
			WriteLine(writer, property.ToContentLine());
		foreach (var component in Components)
			component.WriteTo(writer);
		WriteLine(writer, "END:" + Name);
	}

	private static void WriteLine(TextWriter writer, string line)
	{
		const int max = 75;
		int start = 0;
		bool first = true;
		// Folding: the first physical line carries 75 characters, each continuation a leading
		// space plus 74. A 160-character line becomes 75, then 74 (start 149), then the remaining
		// 11, each continuation prefixed with a space.
		while (line.Length - start > (first ? max : max - 1))
		{
			int length = first ? max : max - 1;
			// If the cut would fall between a surrogate pair, the piece is shortened by one so the
			// pair stays together.
			if (char.IsHighSurrogate(line[start + length - 1]))
				length--;
			writer.Write(first ? string.Empty : " ");
			writer.Write(line.Substring(start, length));
			writer.Write("\r\n");
			start += length;
			first = false;
		}
		writer.Write(first ? string.Empty : " ");
		writer.Write(line.Substring(start));
		writer.Write("\r\n");
	}

	/// <summary>Makes a component of the class that stands for its name.</summary>
	public static Component Create(string name) => name.ToUpperInvariant() switch
	{
		"VCALENDAR" => new Calendar(),
		"VCARD" => new Card(),
		"VNOTE" => new Note(),
		"VEVENT" => new CalendarComponents.Event(),
		"VTODO" => new CalendarComponents.Todo(),
		"VJOURNAL" => new CalendarComponents.Journal(),
		_ => new Component(name),
	};

	/// <summary>Reads the next component from the reader into <paramref name="target"/> (its BEGIN line included).</summary>
	/// <exception cref="FormatException">The text is not a well-formed object of that kind.</exception>
	internal static void Load(ContentLineReader reader, Component target)
	{
		string? line;
		do
		{
			line = reader.ReadLine();
			if (line == null)
				throw new FormatException($"No BEGIN:{target.Name} found.");
		}
		while (line.Trim().Length == 0);

		var begin = ContentLine.Parse(line);
		if (!begin.Name.Equals("BEGIN", StringComparison.OrdinalIgnoreCase) || !begin.RawValue.Trim().Equals(target.Name, StringComparison.OrdinalIgnoreCase))
			throw new FormatException($"Expected BEGIN:{target.Name}, found '{line}'.");
		// Clearing happens only after the BEGIN line checks out, so a reused target (as CardReader
		// passes in) loses its old content only when a matching object follows.
		target.Properties.Clear();
		target.Components.Clear();
		LoadBody(reader, target);
	}

	private static void LoadBody(ContentLineReader reader, Component component)
	{
		string? line;
		while ((line = reader.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			var contentLine = ContentLine.Parse(line);
			if (contentLine.Name.Equals("BEGIN", StringComparison.OrdinalIgnoreCase))
			{
				// The child is read fully before it is added, so a broken child throws without
				// being attached.
				var child = Create(contentLine.RawValue.Trim());
				LoadBody(reader, child);
				component.Components.Add(child);
			}
			else if (contentLine.Name.Equals("END", StringComparison.OrdinalIgnoreCase))
			{
				if (!contentLine.RawValue.Trim().Equals(component.Name, StringComparison.OrdinalIgnoreCase))
					throw new FormatException($"END:{contentLine.RawValue} does not close {component.Name}.");
				return;
			}
			else
			{
				component.Properties.Add(Property.Create(contentLine.Name, contentLine.Parameters, contentLine.RawValue));
			}
		}
		throw new FormatException($"{component.Name} is not closed.");
	}

	public override string ToString() => Compose();
}
