using System.Globalization;

namespace MailClient.Utils;

/// <summary>Date and time arithmetic that cannot overflow, and the ways dates and times are shown to the user.</summary>
public static class DateTimeUtils
{
	/// <summary>The culture dates and times are shown in.</summary>
	public static CultureInfo PreferredCulture => CultureInfo.CurrentCulture;

	public static DateTimeFormatInfo CurrentDateTimeFormat => PreferredCulture.DateTimeFormat;

	/// <summary>Whether times are shown with AM/PM.</summary>
	public static bool IsUsing12HourFormat => CurrentDateTimeFormat.ShortTimePattern.Contains('h') || CurrentDateTimeFormat.ShortTimePattern.Contains("t");

	public static DateTime AddDaysSafe(this DateTime dateTime, double days)
		=> DateTimeSafeAddTimeSpan(dateTime, TimeSpan.FromDays(Math.Max(Math.Min(days, TimeSpan.MaxValue.TotalDays), TimeSpan.MinValue.TotalDays)));

	public static DateTime AddSecondsSafe(this DateTime dateTime, double seconds)
		=> DateTimeSafeAddTimeSpan(dateTime, TimeSpan.FromSeconds(Math.Max(Math.Min(seconds, TimeSpan.MaxValue.TotalSeconds), TimeSpan.MinValue.TotalSeconds)));

	public static DateTime AddMonthsSafe(this DateTime dateTime, int months)
	{
		int target = dateTime.Year * 12 + dateTime.Month - 1 + months;
		if (target < 12)
			return DateTime.MinValue;
		if (target > 9999 * 12 + 11)
			return DateTime.MaxValue;
		return dateTime.AddMonths(months);
	}

	/// <summary>The sum, held at DateTime.MinValue and DateTime.MaxValue instead of overflowing.</summary>
	public static DateTime DateTimeSafeAddTimeSpan(this DateTime dateTime, TimeSpan span)
	{
		if (span.Ticks > 0 && DateTime.MaxValue.Ticks - dateTime.Ticks < span.Ticks)
			return DateTime.SpecifyKind(DateTime.MaxValue, dateTime.Kind);
		if (span.Ticks < 0 && dateTime.Ticks + span.Ticks < DateTime.MinValue.Ticks)
			return DateTime.SpecifyKind(DateTime.MinValue, dateTime.Kind);
		return dateTime + span;
	}

	public static DateTime DateTimeSafeSubtractTimeSpan(this DateTime dateTime, TimeSpan span)
		=> span == TimeSpan.MinValue ? DateTimeSafeAddTimeSpan(DateTimeSafeAddTimeSpan(dateTime, TimeSpan.MaxValue), TimeSpan.FromTicks(1)) : DateTimeSafeAddTimeSpan(dateTime, -span);

	/// <summary><paramref name="value"/> moved by the change from <paramref name="oldBase"/> to <paramref name="newBase"/>, without overflowing.</summary>
	public static DateTime SafeAddAndSubtractDate(DateTime value, DateTime newBase, DateTime oldBase)
	{
		if (value == DateTime.MinValue || value == DateTime.MaxValue)
			return value;
		long delta = newBase.Ticks - oldBase.Ticks;
		return DateTimeSafeAddTimeSpan(value, TimeSpan.FromTicks(delta));
	}

	/// <summary>The date and time formatted as <paramref name="format"/>; empty for the "no date" values MinValue and MaxValue.</summary>
	public static string ToSafeString(this DateTime dateTime, string format)
		=> dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue ? string.Empty : dateTime.ToString(format, PreferredCulture);

	public static string ToSafeString(this DateTime dateTime) => ToSafeString(dateTime, "g");

	public static string ToShortDateString(DateTime dateTime) => ToSafeString(dateTime, "d");

	public static string ToLongDateString(DateTime dateTime) => ToSafeString(dateTime, "D");

	public static string ToShortTimeString(DateTime dateTime) => ToSafeString(dateTime, "t");

	public static string ToLongTimeString(DateTime dateTime) => ToSafeString(dateTime, "T");

	public static string DateTimeToShortDate(DateTime dateTime) => ToShortDateString(dateTime);

	public static string DateTimeToString(DateTime dateTime) => ToSafeString(dateTime, "g");

	/// <summary>The time without seconds, as short as the user's time format allows (e.g. "9:05" or "9:05 PM").</summary>
	public static string DateTimeToShorterTime(this DateTime dateTime)
	{
		string pattern = CurrentDateTimeFormat.ShortTimePattern.Replace(":ss", string.Empty).Replace("HH", "H").Replace("hh", "h");
		return ToSafeString(dateTime, pattern);
	}

	/// <summary>Today's dates as the time only, other dates as date and time; with <paramref name="withWeekday"/> the weekday is named too.</summary>
	public static string DateTimeToString2(this DateTime dateTime, bool withWeekday)
	{
		if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
			return string.Empty;
		if (dateTime.Date == DateTime.Today)
			return ToShortTimeString(dateTime);
		string date = withWeekday ? dateTime.ToString("ddd", PreferredCulture) + " " + ToShortDateString(dateTime) : ToShortDateString(dateTime);
		return date + " " + ToShortTimeString(dateTime);
	}

	public static string DateTimeToString2(this DateTime dateTime) => DateTimeToString2(dateTime, false);

	/// <summary>The weekday's name ("Today" and "Yesterday" for those days when <paramref name="relative"/> is set).</summary>
	public static string DateTimeToWeekDay(this DateTime dateTime, bool relative)
	{
		if (relative && dateTime.Date == DateTime.Today)
			return "Today";
		if (relative && dateTime.Date == DateTime.Today.AddDays(-1))
			return "Yesterday";
		return CurrentDateTimeFormat.GetDayName(dateTime.DayOfWeek);
	}

	public static string DayOfWeekToString(DayOfWeek day) => CurrentDateTimeFormat.GetDayName(day);

	public static string GetWeekDaySymbol(DateTime dateTime) => CurrentDateTimeFormat.GetAbbreviatedDayName(dateTime.DayOfWeek);

	public static string GetWeekDaySymbolShort(this DateTime dateTime) => CurrentDateTimeFormat.GetShortestDayName(dateTime.DayOfWeek);

	/// <summary>The custom pattern a standard format ("d", "g", ...) stands for in the user's culture.</summary>
	public static string ToCustomFormat(string standardFormat) => standardFormat switch
	{
		"d" => CurrentDateTimeFormat.ShortDatePattern,
		"D" => CurrentDateTimeFormat.LongDatePattern,
		"t" => CurrentDateTimeFormat.ShortTimePattern,
		"T" => CurrentDateTimeFormat.LongTimePattern,
		"g" => CurrentDateTimeFormat.ShortDatePattern + " " + CurrentDateTimeFormat.ShortTimePattern,
		"G" => CurrentDateTimeFormat.ShortDatePattern + " " + CurrentDateTimeFormat.LongTimePattern,
		"f" => CurrentDateTimeFormat.LongDatePattern + " " + CurrentDateTimeFormat.ShortTimePattern,
		"F" => CurrentDateTimeFormat.FullDateTimePattern,
		"M" or "m" => CurrentDateTimeFormat.MonthDayPattern,
		"Y" or "y" => CurrentDateTimeFormat.YearMonthPattern,
		_ => standardFormat,
	};

	/// <summary>The weekday and time (e.g. "Mon 8:00"), with the date as well when it is more than a week away.</summary>
	public static string ToDayAndTimeFormatString(this DateTime dateTime)
	{
		if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
			return string.Empty;
		string time = DateTimeToShorterTime(dateTime);
		if (Math.Abs((dateTime.Date - DateTime.Today).TotalDays) < 7)
			return dateTime.ToString("ddd", PreferredCulture) + " " + time;
		return ToShortDateString(dateTime) + " " + time;
	}

	/// <summary>The date and time as shown in lists: the time alone for today, else the date and time.</summary>
	public static string ToUIString(this DateTime dateTime) => DateTimeToString2(dateTime, false);

	/// <summary>How long ago the (local) time was, e.g. "5 minutes ago"; the date for times more than a week ago.</summary>
	public static string ConvertPastIntervalToString2(this DateTime dateTime)
	{
		var span = DateTime.Now - dateTime;
		if (span < TimeSpan.FromMinutes(1))
			return "Just now";
		if (span < TimeSpan.FromHours(1))
			return Plural((int)span.TotalMinutes, "minute") + " ago";
		if (span < TimeSpan.FromDays(1))
			return Plural((int)span.TotalHours, "hour") + " ago";
		if (span < TimeSpan.FromDays(7))
			return Plural((int)span.TotalDays, "day") + " ago";
		return ToShortDateString(dateTime);
	}

	private static string Plural(int count, string unit) => count + " " + unit + (count == 1 ? string.Empty : "s");

	/// <summary>How many week rows the month of <paramref name="dateTime"/> takes when weeks start on <paramref name="firstDayOfWeek"/>.</summary>
	public static int GetMonthRowCount(this DateTime dateTime, DayOfWeek firstDayOfWeek)
	{
		var first = new DateTime(dateTime.Year, dateTime.Month, 1);
		int offset = ((int)first.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
		int days = DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
		return (offset + days + 6) / 7;
	}

	/// <summary>The week of the year (weeks starting on <paramref name="firstDayOfWeek"/>, the first having at least four days).</summary>
	public static int GetWeekNumber(this DateTime dateTime, DayOfWeek firstDayOfWeek)
		=> CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dateTime, CalendarWeekRule.FirstFourDayWeek, firstDayOfWeek);

	/// <summary>Whether the span from <paramref name="start"/> to <paramref name="end"/> (in either order) has a part in the week that begins on <paramref name="weekStart"/>.</summary>
	public static bool IsInWeek(this DateTime start, DateTime end, DateTime weekStart)
	{
		DateTime first = start <= end ? start : end;
		DateTime last = start <= end ? end : start;
		return first < weekStart.Date.AddDays(7) && last >= weekStart.Date;
	}

	/// <summary>Whether the span from <paramref name="start"/> to <paramref name="end"/> covers more than one calendar day (an end at midnight closing the day before).</summary>
	public static bool IsMultiday(this DateTime start, DateTime end)
	{
		var last = end > start ? end.AddTicks(-1) : end;
		return last.Date > start.Date && (end - start) >= TimeSpan.FromDays(1) || last.Date > start.Date.AddDays(1);
	}

	/// <summary>Whether the span crosses one local midnight without lasting a whole day.</summary>
	public static bool SpansLocalMidnight(this DateTime start, DateTime end)
	{
		var last = end > start ? end.AddTicks(-1) : end;
		return last.Date == start.Date.AddDays(1) && (end - start) < TimeSpan.FromDays(1);
	}

	/// <summary>
	/// A time span in words, in its largest whole unit ("15 minutes", "2 hours", "1 week"), as reminder
	/// advances are shown; a negative span means no reminder.
	/// </summary>
	public static string TimeSpanToString(this TimeSpan span) => MailClient.UI.Controls.ComboBoxReminderAdvance.FormatAdvance(span);
}
