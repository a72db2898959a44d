/*
 * ORGANIZER property, built from a URI or from raw text and parameters; address handling lives in
 * CalAddressProperty.
 */
using MailClient.VObject.Properties;

namespace MailClient.VObject.CalendarProperties;

/// <summary>The ORGANIZER of an event or task.</summary>
public class Organizer : CalAddressProperty
{
	public Organizer(System.Uri address)
		: base("ORGANIZER", address)
	{
	}

	internal Organizer(string rawValue, IEnumerable<Parameter>? parameters)
		: base("ORGANIZER", rawValue, parameters)
	{
	}
}
