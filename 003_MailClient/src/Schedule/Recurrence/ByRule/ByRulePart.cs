namespace MailClient.Schedule.Recurrence.ByRule;

/// <summary>The BYxxx parts of a recurrence rule that narrow or widen the occurrences of a period.</summary>
public enum ByRulePart
{
	ByMonth,
	ByWeekNo,
	ByYearDay,
	ByMonthDay,
	ByDay,
	ByHour,
	ByMinute,
	BySecond,
	BySetPos
}
