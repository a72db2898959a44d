using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails received in a time range (UTC, both ends included).
/// </summary>
public class ReceivedDateQuery : QueryCondition
{
	public ReceivedDateQuery(DateTime from, DateTime to)
	{
		From = from;
		To = to;
	}

	public DateTime From { get; }

	public DateTime To { get; }

	public override bool Matches(object item) => GetItemValue(item, "ReceivedDate") is DateTime date && date >= From && date <= To;
}
