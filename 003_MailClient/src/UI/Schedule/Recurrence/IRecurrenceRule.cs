using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Recurrence.WeekDay;

namespace MailClient.UI.Schedule.Recurrence;

/// <summary>
/// What the UI reads of a recurrence rule to describe it ("every second week on Monday"): how
/// often, every how many, on which weekdays and on which days of the month.
/// </summary>
public interface IRecurrenceRule
{
	RecurrenceFrequency Frequency { get; }

	/// <summary>Every how many periods (1 for every one).</summary>
	int Interval { get; }

	/// <summary>The weekdays (with their position in the month, if any: -1 for the last).</summary>
	List<WeekDayNum> ByDay { get; }

	/// <summary>The days of the month (-1 for the last).</summary>
	List<int> ByMonthDay { get; }
}
