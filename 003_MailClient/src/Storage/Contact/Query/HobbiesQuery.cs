using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Hobbies matches a text.
/// </summary>
public class HobbiesQuery : FieldQuery<string>
{
	public HobbiesQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Hobbies", value, match)
	{
	}
}
