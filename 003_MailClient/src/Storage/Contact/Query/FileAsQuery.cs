using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose FileAs matches a text.
/// </summary>
public class FileAsQuery : FieldQuery<string>
{
	public FileAsQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("FileAs", value, match)
	{
	}
}
