namespace MailClient.Storage.Query;

/// <summary>
/// Items that take place (events, tasks) or arrived (mails) within a range of local time.
/// </summary>
public class TimeRangeQuery : QueryCondition
{
	public TimeRangeQuery(DateTime from, DateTime to)
	{
		From = from;
		To = to;
	}

	public DateTime From { get; }

	public DateTime To { get; }

	public override bool Matches(object item)
	{
		if (GetItemValue(item, "StartLocal") is DateTime start)
		{
			var end = GetItemValue(item, "EndLocal") is DateTime e && e > start ? e : start;
			return start <= To && end >= From;
		}
		return GetItemValue(item, "ReceivedDate") is DateTime received && received.ToLocalTime() >= From && received.ToLocalTime() <= To;
	}
}
