using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Title matches a text.
/// </summary>
public class TitleQuery : FieldQuery<string>
{
	public TitleQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Title", value, match)
	{
	}
}
