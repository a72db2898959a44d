namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The stored record of a contact.
/// </summary>
public interface IContactRepositoryItem
{
	ulong Oid { get; }

	string UniqueId { get; }
}
