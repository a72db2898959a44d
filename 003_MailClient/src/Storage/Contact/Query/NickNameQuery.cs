using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose NickName matches a text.
/// </summary>
public class NickNameQuery : FieldQuery<string>
{
	public NickNameQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("NickName", value, match)
	{
	}
}
