using MailClient.Schedule.Recurrence;
using ControlsResources = MailClient.Resources.UI.Controls_base;

namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// Recurrences in words.
/// </summary>
public static class BaseRecurrenceUtils
{
	/// <summary>
	/// How often an item recurs: "Weekly", "Every 2 weeks"; empty when it does not recur.
	/// </summary>
	public static string RecurrenceText(RecurrenceFrequency frequency, int interval)
	{
		if (interval <= 1)
		{
			return frequency switch
			{
				RecurrenceFrequency.Secondly => ControlsResources.RecurrenceSecondly,
				RecurrenceFrequency.Minutely => ControlsResources.RecurrenceMinutely,
				RecurrenceFrequency.Hourly => ControlsResources.RecurrenceHourly,
				RecurrenceFrequency.Daily => ControlsResources.RecurrenceDaily,
				RecurrenceFrequency.Weekly => ControlsResources.RecurrenceWeekly,
				RecurrenceFrequency.Monthly => ControlsResources.RecurrenceMonthly,
				RecurrenceFrequency.Yearly => ControlsResources.RecurrenceYearly,
				_ => string.Empty,
			};
		}
		string format = frequency switch
		{
			RecurrenceFrequency.Secondly => ControlsResources.RecurrenceEverySeconds,
			RecurrenceFrequency.Minutely => ControlsResources.RecurrenceEveryMinutes,
			RecurrenceFrequency.Hourly => ControlsResources.RecurrenceEveryHours,
			RecurrenceFrequency.Daily => ControlsResources.RecurrenceEveryDays,
			RecurrenceFrequency.Weekly => ControlsResources.RecurrenceEveryWeeks,
			RecurrenceFrequency.Monthly => ControlsResources.RecurrenceEveryMonths,
			RecurrenceFrequency.Yearly => ControlsResources.RecurrenceEveryYears,
			_ => string.Empty,
		};
		return string.Format(format, interval);
	}
}
