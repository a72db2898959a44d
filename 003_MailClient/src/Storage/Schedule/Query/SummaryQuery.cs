using MailClient.Storage.Query;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Items whose Summary matches a text.
/// </summary>
public class SummaryQuery : FieldQuery<string>
{
	public SummaryQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Summary", value, match)
	{
	}
}
