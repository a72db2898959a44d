using MailClient.Storage.Query;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Items whose Location matches a text.
/// </summary>
public class LocationQuery : FieldQuery<string>
{
	public LocationQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Location", value, match)
	{
	}
}
