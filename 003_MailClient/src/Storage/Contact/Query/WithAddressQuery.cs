using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Contacts that have a postal address.
/// </summary>
public class WithAddressQuery : QueryCondition
{
	public WithAddressQuery()
	{
	}

	public override bool Matches(object item) => GetItemValue(item, "Addresses") is System.Collections.ICollection { Count: > 0 };
}
