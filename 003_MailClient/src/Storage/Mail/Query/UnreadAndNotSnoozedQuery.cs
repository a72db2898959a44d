using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails that are unread and not snoozed.
/// </summary>
public static class UnreadAndNotSnoozedQuery
{
	public static readonly QueryCondition Query = new Condition();

	sealed class Condition : QueryCondition
	{
		public override bool Matches(object item) => GetItemValue(item, "IsUnread") is true && GetItemValue(item, "IsSnoozed") is not true;
	}
}
