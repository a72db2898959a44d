using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose InstantMessengers matches a text.
/// </summary>
public class ImUinQuery : FieldQuery<string>
{
	public ImUinQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("InstantMessengers", value, match)
	{
	}
}
