/*
 * Matches chat items whose MessageType value equals the type given at construction.
 */
using MailClient.Storage.Query;
using MailClient.Accounts;

namespace MailClient.Storage.IM.Query;

/// <summary>
/// Chat messages of a type.
/// </summary>
public class MessageTypeQuery : QueryCondition
{
	public MessageTypeQuery(MessageType type)
	{
		Type = type;
	}

	public MessageType Type { get; }

	/// <summary>
	/// Object.Equals compares the boxed values, so a null value never matches.
	/// </summary>
	public override bool Matches(object item) => Equals(GetItemValue(item, "MessageType"), Type);
}
