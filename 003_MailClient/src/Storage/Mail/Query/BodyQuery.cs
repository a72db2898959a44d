using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails whose text (preview of the body) matches a value.
/// </summary>
public class BodyQuery : FieldQuery<string>
{
	public BodyQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Preview", value, match)
	{
	}
}
