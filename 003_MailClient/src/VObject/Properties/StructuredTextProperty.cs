using MailClient.VObject.Values;

namespace MailClient.VObject.Properties;

/// <summary>A property whose value has ';'-separated components, each a ','-separated list (N, ADR, ORG, ...).</summary>
public class StructuredTextProperty : Property
{
	public StructuredTextProperty(string name, IEnumerable<Parameter>? parameters, string rawValue)
		: base(name, parameters, rawValue)
	{
	}

	public override IReadOnlyList<Value> Values => new Value[] { new StructuredText(Components) };

	/// <summary>The components, each a list of unescaped texts.</summary>
	public IReadOnlyList<IReadOnlyList<string>> Components
		=> TextProperty.SplitUnescaped(RawValue, ';')
			.Select(c => (IReadOnlyList<string>)TextProperty.SplitUnescaped(c, ',').Select(TextProperty.Unescape).ToList())
			.ToList();
}
