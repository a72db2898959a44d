using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Items whose Department matches a text.
/// </summary>
public class DepartmentQuery : FieldQuery<string>
{
	public DepartmentQuery(string value, QueryMatchType match = QueryMatchType.ContainsIgnoreCase)
		: base("Department", value, match)
	{
	}
}
