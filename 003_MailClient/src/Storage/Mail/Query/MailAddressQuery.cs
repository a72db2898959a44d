using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Items whose Envelope matches a text.
/// </summary>
public class MailAddressQuery : FieldQuery<string>
{
	public MailAddressQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Envelope", value, match)
	{
	}
}
