using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Addresses matches a text.
/// </summary>
public class AddressCountryQuery : FieldQuery<string>
{
	public AddressCountryQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Addresses", value, match)
	{
	}
}
