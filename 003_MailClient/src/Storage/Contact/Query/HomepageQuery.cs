using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Contacts that have a web address (URI) of a purpose ("MEMBER", ...): equal to the given one, or containing it.
/// </summary>
public class HomepageQuery : QueryCondition
{
	public HomepageQuery(string purpose, string url, bool partialMatch)
	{
		Purpose = purpose;
		Url = url;
		PartialMatch = partialMatch;
	}

	public string Purpose { get; }

	public string Url { get; }

	public bool PartialMatch { get; }

	public override bool Matches(object item) => (GetItemValue(item, "URIs") as System.Collections.IEnumerable)?.Cast<object>().Any(u => string.Equals(GetFieldValue(u, "Purpose")?.ToString(), Purpose, StringComparison.OrdinalIgnoreCase) && Compare(GetFieldValue(u, "Url"), Url, PartialMatch ? QueryMatchType.ContainsIgnoreCase : QueryMatchType.Equal)) == true;
}
