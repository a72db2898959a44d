using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose LastName matches a text.
/// </summary>
public class LastNameQuery : FieldQuery<string>
{
	public LastNameQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("LastName", value, match)
	{
	}
}
