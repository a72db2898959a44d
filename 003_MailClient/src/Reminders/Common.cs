namespace MailClient.Reminders;

/// <summary>
/// The times that the snooze and the watch-for-reply options stand for, and the texts of the
/// snooze options. The working day starts at 8:00 and ends at 18:00 (local time).
/// </summary>
public static class Common
{
	private static readonly TimeSpan WorkdayStart = TimeSpan.FromHours(8);
	private static readonly TimeSpan WorkdayEnd = TimeSpan.FromHours(18);

	/// <summary>
	/// How long an item is snoozed.
	/// </summary>
	public enum SnoozeOptions
	{
		Unset,
		LaterToday,
		Tomorrow,
		LaterThisWeek,
		ThisWeekend,
		NextWeek,
		NextSixDays,
		Later_Today = LaterToday,
		Later_This_Week = LaterThisWeek,
		This_Weekend = ThisWeekend,
		Next_Week = NextWeek,
		SnoozeUntilLaterToday = LaterToday,
		SnoozeUntilTomorrow = Tomorrow,
		SnoozeUntilLaterThisWeek = LaterThisWeek,
		SnoozeUntilThisWeekend = ThisWeekend,
		SnoozeUntilNextWeek = NextWeek,
	}

	/// <summary>
	/// When the user is told that a sent mail got no reply.
	/// </summary>
	public enum MailNotificationNotifyWhenNotRepliedOptions
	{
		NoNotification,
		In30Minutes,
		In1Hour,
		In3Hours,
		Today,
		Tomorrow,
		In3Days,
		InAWeek,
		PickADateAndTime,
		NotifyLaterToday = Today,
		OneDay = Today,
		LaterToday = Today,
		// Watching for a reply without being told at a set time.
		Watch = NoNotification,
		// Back in the inbox when the working day ends.
		Inbox_After_End_Of_Day = Today,
		OneHalfHourAfterSend = In30Minutes,
		OneHourAfterSend = In1Hour,
		ThreeHoursAfterSend = In3Hours,
		OneDayAfterSend = Tomorrow,
		OneWeekAfterSend = InAWeek,
		ThisDay = Today,
		TomorrowThisTime = Tomorrow,
		None = NoNotification,
		NotifyIn30Minutes = In30Minutes,
		NotifyIn1Hour = In1Hour,
		NotifyIn3Hours = In3Hours,
		NotifyTomorrow = Tomorrow,
		NotifyIn3days = In3Days,
		NotifyInAWeek = InAWeek,
	}

	/// <summary>
	/// The local time the option snoozes until, or null when the option does not apply now
	/// (e.g. later today in the evening, this weekend at the weekend).
	/// </summary>
	public static DateTime? GetSnoozeTimeFromOption(SnoozeOptions option)
	{
		DateTime now = DateTime.Now;
		DateTime today = now.Date;
		switch (option)
		{
			case SnoozeOptions.LaterToday:
				DateTime later = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0, DateTimeKind.Local).AddHours(3);
				return later.Date == today && later.TimeOfDay <= WorkdayEnd ? later : null;
			case SnoozeOptions.Tomorrow:
				return today.AddDays(1) + WorkdayStart;
			case SnoozeOptions.LaterThisWeek:
				// Two days on, while that is still a working day of this week.
				DateTime laterThisWeek = today.AddDays(2);
				return DaysFromMonday(today) <= 2 ? laterThisWeek + WorkdayStart : null;
			case SnoozeOptions.ThisWeekend:
				int toSaturday = (int)DayOfWeek.Saturday - (int)today.DayOfWeek;
				return toSaturday > 0 && today.DayOfWeek != DayOfWeek.Sunday ? today.AddDays(toSaturday) + WorkdayStart : null;
			case SnoozeOptions.NextWeek:
				return today.AddDays(7 - DaysFromMonday(today)) + WorkdayStart;
			case SnoozeOptions.NextSixDays:
				return today.AddDays(6) + WorkdayStart;
			default:
				return null;
		}
	}

	/// <summary>
	/// The name of the snooze option.
	/// </summary>
	public static string GetSnoozeText(SnoozeOptions option)
	{
		return option switch
		{
			SnoozeOptions.LaterToday => Resources.UI.Reminders.SnoozeButtonLaterToday,
			SnoozeOptions.Tomorrow => Resources.UI.Reminders.SnoozeButtonTomorrow,
			SnoozeOptions.LaterThisWeek => Resources.UI.Reminders.SnoozeButtonLaterThisWeek,
			SnoozeOptions.ThisWeekend => Resources.UI.Reminders.SnoozeButtonThisWeekend,
			SnoozeOptions.NextWeek => Resources.UI.Reminders.SnoozeButtonNextWeek,
			SnoozeOptions.Unset => Resources.UI.Reminders.SnoozeButtonUnsnooze,
			_ => Resources.UI.Reminders.SnoozeButtonSnooze,
		};
	}

	/// <summary>
	/// The name of the watch-for-reply option (when the user is told that no reply came), as the
	/// message list's menu names the same options.
	/// </summary>
	public static string GetWatchForNotRepliedText(MailNotificationNotifyWhenNotRepliedOptions option)
	{
		return option switch
		{
			MailNotificationNotifyWhenNotRepliedOptions.In30Minutes => "30 min",
			MailNotificationNotifyWhenNotRepliedOptions.In1Hour => "1 h",
			MailNotificationNotifyWhenNotRepliedOptions.In3Hours => "3 h",
			MailNotificationNotifyWhenNotRepliedOptions.Today => GetSnoozeText(SnoozeOptions.LaterToday),
			MailNotificationNotifyWhenNotRepliedOptions.Tomorrow => GetSnoozeText(SnoozeOptions.Tomorrow),
			MailNotificationNotifyWhenNotRepliedOptions.In3Days => Resources.UI.Forms.BackupFrequency3Days,
			MailNotificationNotifyWhenNotRepliedOptions.InAWeek => Resources.UI.Forms.BackupFrequency1Week,
			MailNotificationNotifyWhenNotRepliedOptions.PickADateAndTime => Resources.UI.Reminders.SnoozeButtonPickDateAndTime,
			_ => Resources.UI.Forms.WatchForReplyButtonWatchForReply,
		};
	}

	/// <summary>
	/// The time (UTC) the watch-for-reply option (a MailNotificationNotifyWhenNotRepliedOptions,
	/// or a time itself) notifies at, counted from the time the mail was sent (now for
	/// DateTime.MinValue); DateTime.MinValue for no notification.
	/// </summary>
	public static DateTime GetNotifyTimeWhenNotRepliedFromOption(this object option, DateTime sentTime = default)
	{
		DateTime from = sentTime == DateTime.MinValue ? DateTime.Now : sentTime.ToLocalTime();
		DateTime day = from.Date;
		DateTime local;
		switch (option)
		{
			case DateTime time:
				return time.ToUniversalTime();
			case MailNotificationNotifyWhenNotRepliedOptions.In30Minutes:
				local = from.AddMinutes(30);
				break;
			case MailNotificationNotifyWhenNotRepliedOptions.In1Hour:
				local = from.AddHours(1);
				break;
			case MailNotificationNotifyWhenNotRepliedOptions.In3Hours:
				local = from.AddHours(3);
				break;
			case MailNotificationNotifyWhenNotRepliedOptions.Today:
				// The end of the working day, or four hours on when that has passed.
				local = from.TimeOfDay < WorkdayEnd - TimeSpan.FromHours(1) ? day + WorkdayEnd : from.AddHours(4);
				break;
			case MailNotificationNotifyWhenNotRepliedOptions.Tomorrow:
				local = day.AddDays(1) + WorkdayStart;
				break;
			case MailNotificationNotifyWhenNotRepliedOptions.In3Days:
				local = day.AddDays(3) + WorkdayStart;
				break;
			case MailNotificationNotifyWhenNotRepliedOptions.InAWeek:
				local = day.AddDays(7) + WorkdayStart;
				break;
			case MailNotificationNotifyWhenNotRepliedOptions.PickADateAndTime:
				local = from;
				break;
			default:
				return DateTime.MinValue;
		}
		return DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime();
	}

	private static int DaysFromMonday(DateTime day) => ((int)day.DayOfWeek + 6) % 7;

	/// <summary>The first day of the week of the calendar settings (as last reloaded).</summary>
	public static DayOfWeek FirstDayOfWeek { get; private set; } = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

	/// <summary>The working days of the calendar settings (as last reloaded).</summary>
	public static IReadOnlyCollection<DayOfWeek> WorkDays { get; private set; } = new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday };

	/// <summary>
	/// Takes the first day of the week and the working days (CalendarWorkDay1..7, Sunday first)
	/// from the settings again, after they may have changed.
	/// </summary>
	public static void ReloadCalendarSettings(MailClient.Settings.Settings settings)
	{
		FirstDayOfWeek = (DayOfWeek)(((settings.CalendarFirstDayOfWeek % 7) + 7) % 7);
		var workDays = new List<DayOfWeek>();
		for (int day = 1; day <= 7; day++)
		{
			if (settings.GetCalendarWorkDay(day, day is >= 2 and <= 6))
				workDays.Add((DayOfWeek)(day - 1));
		}
		WorkDays = workDays;
	}
}
