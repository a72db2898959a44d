using MailClient.Storage.Application.Contact;

namespace MailClient.UI;

/// <summary>
/// A member of a distribution list: a contact (with one of its addresses), or a name and an
/// address. Two members are the same when they have the same address (or, without addresses,
/// the same contact).
/// </summary>
public class DistributionMember : IEquatable<DistributionMember>
{
	public DistributionMember(ContactItem contact)
		: this(contact, contact.PrimaryEmailAddress)
	{
	}

	public DistributionMember(ContactItem contact, string? email)
	{
		Contact = contact;
		DisplayName = contact.Caption;
		Email = email ?? string.Empty;
	}

	public DistributionMember(string? displayName, string? email)
	{
		DisplayName = displayName ?? string.Empty;
		Email = email ?? string.Empty;
	}

	/// <summary>
	/// The contact of the member, or null for a name and an address.
	/// </summary>
	public ContactItem? Contact { get; }

	public string DisplayName { get; }

	public string Email { get; }

	public bool Equals(DistributionMember? other)
	{
		if (other is null)
			return false;
		if (Email.Length > 0 || other.Email.Length > 0)
			return string.Equals(Email, other.Email, StringComparison.OrdinalIgnoreCase);
		return Contact != null && Equals(Contact, other.Contact);
	}

	public override bool Equals(object? obj) => Equals(obj as DistributionMember);

	public override int GetHashCode() => Email.Length > 0 ? StringComparer.OrdinalIgnoreCase.GetHashCode(Email) : Contact?.GetHashCode() ?? 0;

	public override string ToString() => Email.Length == 0 ? DisplayName : DisplayName.Length == 0 ? Email : DisplayName + " <" + Email + ">";
}
