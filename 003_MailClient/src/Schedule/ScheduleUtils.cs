namespace MailClient.Schedule;

public static class ScheduleUtils
{
	/// <summary>Whether the item lasts whole days: it starts and ends at midnight, a day or more apart.</summary>
	public static bool IsAllDay(IScheduleObject item)
	{
		if (item.Start == DateTime.MinValue || item.End == DateTime.MinValue || item.End == DateTime.MaxValue)
			return false;
		return item.Start.TimeOfDay == TimeSpan.Zero && item.End.TimeOfDay == TimeSpan.Zero && item.End - item.Start >= TimeSpan.FromDays(1);
	}

	/// <summary>Whether the item, in local time, ends on a later day than it starts (an end at midnight counting as the day before).</summary>
	public static bool IsMultiday(IScheduleObject item)
	{
		if (item.EndLocal == DateTime.MaxValue || item.StartLocal == DateTime.MinValue)
			return false;
		var lastMoment = item.EndLocal > item.StartLocal ? item.EndLocal.AddTicks(-1) : item.EndLocal;
		return lastMoment.Date > item.StartLocal.Date;
	}

	/// <summary>Puts the item's reminder off for the given time from now.</summary>
	public static void SnoozeReminder(this IScheduleObject item, TimeSpan delay) => item.SnoozeReminder(DateTime.UtcNow + delay);
}
