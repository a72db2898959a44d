using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Prefix matches a text.
/// </summary>
public class PrefixQuery : FieldQuery<string>
{
	public PrefixQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Prefix", value, match)
	{
	}
}
