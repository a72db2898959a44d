namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A member of a group contact (distribution list): an address and the name it goes by.
/// </summary>
public class ContactMember
{
	public ContactMember(string? email, string? commonName)
	{
		Email = email;
		CommonName = commonName;
	}

	public string? Email { get; }

	public string? CommonName { get; }
}
