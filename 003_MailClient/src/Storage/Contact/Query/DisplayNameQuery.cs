using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Caption matches a text.
/// </summary>
public class DisplayNameQuery : FieldQuery<string>
{
	public DisplayNameQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Caption", value, match)
	{
	}
}
