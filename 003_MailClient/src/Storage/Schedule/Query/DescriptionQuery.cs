using MailClient.Storage.Query;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Items whose Description matches a text.
/// </summary>
public class DescriptionQuery : FieldQuery<string>
{
	public DescriptionQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Description", value, match)
	{
	}
}
