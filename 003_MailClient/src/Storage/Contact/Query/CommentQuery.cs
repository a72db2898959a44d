using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Comment matches a text.
/// </summary>
public class CommentQuery : FieldQuery<string>
{
	public CommentQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Comment", value, match)
	{
	}
}
