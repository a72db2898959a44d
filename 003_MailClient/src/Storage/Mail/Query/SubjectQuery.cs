/*
 * Matches items whose Subject contains the value; by default case is ignored.
 */
using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

public class SubjectQuery : FieldQuery<string>
{
	public SubjectQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Subject", value, match)
	{
	}
}
