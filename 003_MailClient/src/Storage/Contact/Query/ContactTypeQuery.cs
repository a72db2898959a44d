using MailClient.Storage.Query;
using MailClient.Contact;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Contacts of a type (person, group, ...).
/// </summary>
public class ContactTypeQuery : QueryCondition
{
	public ContactTypeQuery(ContactType type)
	{
		Type = type;
	}

	public ContactType Type { get; }

	public override bool Matches(object item) => GetItemValue(item, "Type") is ContactType type && type == Type;
}
