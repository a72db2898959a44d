using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Emails matches a text.
/// </summary>
public class MailNameQuery : FieldQuery<string>
{
	public MailNameQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Emails", value, match)
	{
	}
}
