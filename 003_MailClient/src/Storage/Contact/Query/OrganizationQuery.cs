using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Organization matches a text.
/// </summary>
public class OrganizationQuery : FieldQuery<string>
{
	public OrganizationQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Organization", value, match)
	{
	}
}
