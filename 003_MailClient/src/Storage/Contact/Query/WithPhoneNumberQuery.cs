using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Contacts that have a telephone number.
/// </summary>
public class WithPhoneNumberQuery : QueryCondition
{
	public WithPhoneNumberQuery()
	{
	}

	public override bool Matches(object item) => GetItemValue(item, "Telephones") is System.Collections.ICollection { Count: > 0 };
}
