/*
 * Matches mails when any address in the envelope properties chosen by Type contains the text,
 * ignoring case under the current culture.
 */
using MailClient.Mail;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails with a sender or recipient (as Type says) whose name or address contains a text.
/// </summary>
public class FuzzyMailAddressQuery : QueryCondition
{
	public FuzzyMailAddressQuery(string displayNameOrAddress, ConversationEmailTypeFlags type)
	{
		DisplayNameOrAddress = displayNameOrAddress;
		Type = type;
	}

	public string DisplayNameOrAddress { get; }

	public ConversationEmailTypeFlags Type { get; }

	public override bool Matches(object item)
	{
		var envelope = GetFieldValue(item, "Envelope");
		// Each flag name other than None and the two masks is read as an envelope property of that
		// name; a missing property gives null and matches nothing.
		foreach (ConversationEmailTypeFlags field in Enum.GetValues(typeof(ConversationEmailTypeFlags)))
		{
			// A mask passed as Type still selects every single flag that shares its bits.
			if (field is ConversationEmailTypeFlags.None or ConversationEmailTypeFlags.SenderMask or ConversationEmailTypeFlags.RecipientMask || (Type & field) == 0)
				continue;
			var value = GetFieldValue(envelope, field.ToString());
			var addresses = value is MailAddress a ? new object[] { a } : (value as System.Collections.IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();
			if (addresses.Any(address => Compare(address, DisplayNameOrAddress, QueryMatchType.ContainsIgnoreCase)))
				return true;
		}
		return false;
	}
}
