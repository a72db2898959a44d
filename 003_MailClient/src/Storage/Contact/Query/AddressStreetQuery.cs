using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Addresses matches a text.
/// </summary>
public class AddressStreetQuery : FieldQuery<string>
{
	public AddressStreetQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Addresses", value, match)
	{
	}
}
