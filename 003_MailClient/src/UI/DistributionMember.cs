using MailClient.Storage.Application.Contact;

namespace MailClient.UI;

/// <summary>
/// One member of a distribution list while the list is edited: a contact, or just a name and an
/// e-mail address.
/// </summary>
public class DistributionMember
{
	/// <summary>A contact with its preferred address.</summary>
	public DistributionMember(ContactItem contact)
		: this(contact, contact?.PrimaryEmail?.Email?.Address ?? string.Empty)
	{
	}

	/// <summary>A contact with one of its addresses.</summary>
	public DistributionMember(ContactItem contact, string email)
	{
		Contact = contact;
		DisplayName = contact?.Caption ?? email ?? string.Empty;
		Email = email ?? string.Empty;
	}

	/// <summary>An address that is not a contact.</summary>
	public DistributionMember(string displayName, string email)
	{
		DisplayName = string.IsNullOrEmpty(displayName) ? email ?? string.Empty : displayName;
		Email = email ?? string.Empty;
	}

	/// <summary>The contact, or null for a plain address.</summary>
	public ContactItem? Contact { get; set; }

	public string DisplayName { get; set; }

	public string Email { get; set; }
}
