using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose FirstName matches a text.
/// </summary>
public class FirstNameQuery : FieldQuery<string>
{
	public FirstNameQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("FirstName", value, match)
	{
	}
}
