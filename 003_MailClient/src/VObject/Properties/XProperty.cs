namespace MailClient.VObject.Properties;

/// <summary>A non-standard (X-) property; its value is read as text.</summary>
public class XProperty : TextProperty
{
	public XProperty(string name, IEnumerable<Parameter>? parameters, string rawValue)
		: base(name, parameters, rawValue)
	{
	}
}
