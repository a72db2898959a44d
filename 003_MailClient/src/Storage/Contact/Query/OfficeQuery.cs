using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Office matches a text.
/// </summary>
public class OfficeQuery : FieldQuery<string>
{
	public OfficeQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Office", value, match)
	{
	}
}
