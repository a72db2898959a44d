using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Profession matches a text.
/// </summary>
public class ProfessionQuery : FieldQuery<string>
{
	public ProfessionQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Profession", value, match)
	{
	}
}
