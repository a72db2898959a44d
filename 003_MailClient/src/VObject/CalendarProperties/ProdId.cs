using MailClient.VObject.Properties;

namespace MailClient.VObject.CalendarProperties;

/// <summary>The PRODID of a calendar: which product made it.</summary>
public class ProdId : TextProperty
{
	public ProdId(string text)
		: base("PRODID", text)
	{
	}

	internal ProdId(string rawValue, IEnumerable<Parameter>? parameters)
		: base("PRODID", parameters, rawValue)
	{
	}
}
