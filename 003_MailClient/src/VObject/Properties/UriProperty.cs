using MailClient.VObject.Values;

namespace MailClient.VObject.Properties;

/// <summary>A property whose value is a URI (URL, IMPP, FBURL, ...).</summary>
public class UriProperty : Property
{
	public UriProperty(string name, IEnumerable<Parameter>? parameters, string rawValue)
		: base(name, parameters, rawValue)
	{
	}

	public override IReadOnlyList<Value> Values => new Value[] { new MailClient.VObject.Values.Uri(TextProperty.Unescape(RawValue)) };
}
