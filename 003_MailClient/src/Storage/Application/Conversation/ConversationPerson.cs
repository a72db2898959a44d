/*
 * Wraps a mail address as a conversation participant; two are equal when the addresses' text
 * matches, ignoring case.
 */
using MailClient.Mail;

namespace MailClient.Storage.Application.Conversation;

/// <summary>
/// A sender or recipient of a conversation's mails.
/// </summary>
public class ConversationPerson
{
	public ConversationPerson(MailAddress address)
	{
		Address = address;
	}

	public MailAddress Address { get; }

	public override bool Equals(object? obj) => obj is ConversationPerson other && string.Equals(other.Address.ToString(), Address.ToString(), StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Uses the same case-insensitive rule as Equals, so equal people hash alike.
	/// </summary>
	public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Address.ToString() ?? string.Empty);
}
