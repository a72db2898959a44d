namespace MailClient.Contact;

/// <summary>A contact's addresses; also readable as an array.</summary>
public class ContactAddressList : List<ContactAddress>
{
	public ContactAddressList()
	{
	}

	public ContactAddressList(IEnumerable<ContactAddress> addresses)
		: base(addresses)
	{
	}

	public static implicit operator ContactAddress[](ContactAddressList list) => list.ToArray();
}
