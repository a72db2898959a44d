using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails that are new (recent) and not snoozed.
/// </summary>
public static class RecentAndNotSnoozedQuery
{
	public static readonly QueryCondition Query = new Condition();

	sealed class Condition : QueryCondition
	{
		public override bool Matches(object item) => GetItemValue(item, "IsRecent") is true && GetItemValue(item, "IsSnoozed") is not true;
	}
}
