using MailClient.Contact;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// An account that holds contacts, with what its server does not store.
/// </summary>
public interface IContactAccount
{
	/// <summary>The contact fields the account cannot store.</summary>
	UnsupportedFields UnsupportedContactFields { get; }

	/// <summary>How many values of each kind of field ("EMAIL", "TEL", ...) a contact may have (null: no limits); a kind not listed has no limit.</summary>
	Dictionary<string, Dictionary<string, int>>? MaximumAllowedFields { get; }
}
