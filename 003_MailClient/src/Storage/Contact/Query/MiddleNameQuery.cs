using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose MiddleName matches a text.
/// </summary>
public class MiddleNameQuery : FieldQuery<string>
{
	public MiddleNameQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("MiddleName", value, match)
	{
	}
}
