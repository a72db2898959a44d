using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Telephones matches a text.
/// </summary>
public class PhoneQuery : FieldQuery<string>
{
	public PhoneQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Telephones", value, match)
	{
	}
}
