using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Contacts that have an e-mail address.
/// </summary>
public class WithEmailAddressQuery : QueryCondition
{
	public WithEmailAddressQuery()
	{
	}

	public override bool Matches(object item) => GetItemValue(item, "Emails") is System.Collections.ICollection { Count: > 0 };
}
