/*
 * Models a repeating schedule: it expands the rule into occurrence start times and reads and
 * writes it as RRULE text. Occurrences walks one period of the frequency after another from
 * RecurrenceStart. PeriodStart finds where each period begins, and Expand lists the candidate days
 * inside it through the BYMONTH, BYMONTHDAY and BYDAY helpers. BYSETPOS then picks positions among
 * those candidates, and UNTIL or COUNT ends the sequence. GenerateOccurrences filters that stream
 * against time windows and excluded starts, while Parse and ToString convert between the
 * properties and rule parts.
 */
using System.Globalization;
using System.Text;
using MailClient.Schedule.Recurrence.ByRule;
using MailClient.Schedule.Recurrence.WeekDay;

namespace MailClient.Schedule.Recurrence;

/// <summary>
/// How an event or task repeats (an iCalendar RRULE with its start, duration and excluded
/// occurrences), and the occurrences it gives.
/// </summary>
public class RecurrenceRule : MailClient.UI.Schedule.Recurrence.IRecurrenceRule
{
	/// <summary>
	/// With None, Occurrences yields RecurrenceStart alone and ToString returns an empty string.
	/// </summary>
	public RecurrenceFrequency Frequency { get; set; } = RecurrenceFrequency.None;

	/// <summary>
	/// Values below 1 are treated as 1 when generating; ToString writes INTERVAL only when it is
	/// above 1.
	/// </summary>
	public int Interval { get; set; } = 1;

	/// <summary>How many occurrences there are; 0 when the count is not limited.</summary>
	public int Count { get; set; }

	/// <summary>The last time an occurrence may start (UTC, or a floating date); MaxValue when there is no end.</summary>
	public DateTime Until { get; set; } = DateTime.MaxValue;

	/// <summary>
	/// Each entry may carry an ordinal; zero selects every such weekday in the span that is
	/// searched.
	/// </summary>
	public List<WeekDayNum> ByDay { get; } = new();

	/// <summary>
	/// Negative values count back from the month's end: -1 in a 30-day month is day 30 (30 + -1 +
	/// 1).
	/// </summary>
	public List<int> ByMonthDay { get; } = new();

	public List<int> ByMonth { get; } = new();

	/// <summary>
	/// One-based positions among each period's sorted candidates; negative ones count from the end
	/// (-1 of 4 candidates takes index 3), and positions out of range are dropped.
	/// </summary>
	public List<int> BySetPos { get; } = new();

	/// <summary>
	/// Weekly periods begin on this day; ToString writes WKST only when it is not Monday.
	/// </summary>
	public DayOfWeek WeekStart { get; set; } = DayOfWeek.Monday;

	/// <summary>The start of the first occurrence, in <see cref="TimeZone"/>.</summary>
	public DateTime RecurrenceStart { get; set; }

	/// <summary>How long each occurrence lasts.</summary>
	public TimeSpan RecurrenceDuration { get; set; }

	/// <summary>The zone the start is read in (for comparing with <see cref="Until"/>); local time when null.</summary>
	public TimeZoneInfo? TimeZone { get; set; }

	/// <summary>The starts of the occurrences that are left out (EXDATE), in <see cref="TimeZone"/>.</summary>
	public ICollection<DateTime> ExceptionRecurrenceIds { get; } = new HashSet<DateTime>();

	/// <summary>A rule repeating every week on the start's weekday, for an item from <paramref name="start"/> to <paramref name="end"/>.</summary>
	public static RecurrenceRule GetDefaultRecurrenceRule(DateTime start, DateTime end)
	{
		var rule = new RecurrenceRule
		{
			Frequency = RecurrenceFrequency.Weekly,
			Interval = 1,
			RecurrenceStart = start,
			RecurrenceDuration = end - start,
		};
		// The weekday is added explicitly so the written rule carries BYDAY.
		rule.ByDay.Add(new WeekDayNum(start.DayOfWeek));
		return rule;
	}

	/// <summary>
	/// The starts of the occurrences that overlap any of <paramref name="intervals"/>, in order, at
	/// most <paramref name="maxCount"/> of them (all when it is 0 or less).
	/// </summary>
	public IList<DateTime> GenerateOccurrences(IEnumerable<TimeInterval> intervals, int maxCount = 0)
	{
		var windows = intervals.ToList();
		var result = new List<DateTime>();
		if (windows.Count == 0)
			return result;
		// Occurrences come in rising order, so once one starts after the latest window end, none
		// later can overlap any window.
		DateTime windowEnd = windows.Max(w => w.End);
		foreach (var occurrence in Occurrences())
		{
			if (occurrence > windowEnd)
				break;
			// An exception matches only an occurrence with exactly the same start.
			if (ExceptionRecurrenceIds.Contains(occurrence))
				continue;
			DateTime end = occurrence + RecurrenceDuration;
			// Overlap test: the occurrence starts before the window ends and either ends after the
			// window starts or starts inside it. The second clause keeps a zero-length occurrence
			// that starts exactly at the window's start.
			if (windows.Any(w => occurrence < w.End && (end > w.Start || occurrence >= w.Start)))
			{
				result.Add(occurrence);
				if (maxCount > 0 && result.Count >= maxCount)
					break;
			}
		}
		return result;
	}

	/// <summary>Every occurrence start from <see cref="RecurrenceStart"/> on, ending at the count or the end date.</summary>
	public IEnumerable<DateTime> Occurrences()
	{
		if (Frequency == RecurrenceFrequency.None)
		{
			yield return RecurrenceStart;
			yield break;
		}
		int produced = 0;
		// The same clamp that ToString implies when it leaves INTERVAL out.
		int interval = Math.Max(1, Interval);
		DateTime start = RecurrenceStart;
		// The period cap, together with the year check below, ends the loop for rules that have
		// neither COUNT nor UNTIL.
		for (int period = 0; period < 100000; period++)
		{
			// The first period can begin before RecurrenceStart (week, month or year start), so
			// earlier candidates are dropped.
			var candidates = Expand(PeriodStart(start, period * interval)).Where(c => c >= start).OrderBy(c => c).ToList();
			if (BySetPos.Count > 0)
				candidates = BySetPos.Select(p => p > 0 ? (p <= candidates.Count ? candidates[p - 1] : (DateTime?)null) : (-p <= candidates.Count ? candidates[candidates.Count + p] : null))
					.Where(c => c.HasValue).Select(c => c!.Value).Distinct().OrderBy(c => c).ToList();
			foreach (var candidate in candidates)
			{
				// Candidates are sorted, so the first one past UNTIL ends the whole sequence.
				if (IsAfterUntil(candidate))
					yield break;
				yield return candidate;
				// COUNT counts what is yielded here; starts excluded later by GenerateOccurrences
				// still use up the count.
				if (Count > 0 && ++produced >= Count)
					yield break;
			}
			// Stops well short of year 9999, where further Add calls on DateTime would throw.
			if (PeriodStart(start, period * interval).Year > 9990)
				yield break;
		}
	}

	private bool IsAfterUntil(DateTime candidate)
	{
		if (Until == DateTime.MaxValue)
			return false;
		// A UTC UNTIL is compared after converting the candidate from TimeZone to UTC; a floating
		// or date-only UNTIL is compared as is, and a date-only value parses to midnight.
		if (Until.Kind == DateTimeKind.Utc)
			return MailClient.Schedule.TimeZone.TimeZoneConvert.ConvertTimeToUtc(candidate, TimeZone) > Until;
		return candidate > Until;
	}

	/// <summary>
	/// Weekly steps back to WeekStart: a Wednesday start with a Monday WeekStart goes back (3 - 1 +
	/// 7) % 7 = 2 days. Monthly and yearly periods start on the first of the month or year, keeping
	/// the start's time of day.
	/// </summary>
	private DateTime PeriodStart(DateTime start, int steps) => Frequency switch
	{
		RecurrenceFrequency.Secondly => start.AddSeconds(steps),
		RecurrenceFrequency.Minutely => start.AddMinutes(steps),
		RecurrenceFrequency.Hourly => start.AddHours(steps),
		RecurrenceFrequency.Daily => start.AddDays(steps),
		RecurrenceFrequency.Weekly => start.AddDays(-(((int)start.DayOfWeek - (int)WeekStart + 7) % 7)).AddDays(7 * steps),
		RecurrenceFrequency.Monthly => new DateTime(start.Year, start.Month, 1, start.Hour, start.Minute, start.Second, start.Kind).AddMonths(steps),
		_ => new DateTime(start.Year, 1, 1, start.Hour, start.Minute, start.Second, start.Kind).AddYears(steps),
	};

	/// <summary>The candidate starts within the period beginning at <paramref name="periodStart"/>.</summary>
	private IEnumerable<DateTime> Expand(DateTime periodStart)
	{
		DateTime start = RecurrenceStart;
		switch (Frequency)
		{
			case RecurrenceFrequency.Weekly:
				{
					// Without BYDAY, the start's own weekday is the only one used; ordinals are
					// ignored in weekly expansion.
					var days = ByDay.Count > 0 ? ByDay.Select(d => d.Day).ToList() : new List<DayOfWeek> { start.DayOfWeek };
					for (int i = 0; i < 7; i++)
					{
						var day = periodStart.AddDays(i);
						if (days.Contains(day.DayOfWeek) && MatchesMonth(day))
							yield return day;
					}
					break;
				}
			case RecurrenceFrequency.Monthly:
				if (!MatchesMonth(periodStart))
					break;
				foreach (var day in DaysOfMonth(periodStart.Year, periodStart.Month, start))
					yield return day;
				break;
			case RecurrenceFrequency.Yearly:
				{
					var months = ByMonth.Count > 0 ? ByMonth : new List<int> { start.Month };
					// With BYDAY alone, ordinals count across the whole year, so a second-Monday
					// entry means the year's second Monday, not each month's.
					if (ByMonth.Count == 0 && ByDay.Count > 0 && ByMonthDay.Count == 0)
					{
						// Weekdays across the whole year.
						foreach (var day in WeekdaysIn(new DateTime(periodStart.Year, 1, 1), new DateTime(periodStart.Year, 12, 31), start))
							yield return day;
						break;
					}
					// Month numbers outside 1 to 12 are skipped.
					foreach (int month in months.Where(m => m >= 1 && m <= 12).OrderBy(m => m))
						foreach (var day in DaysOfMonth(periodStart.Year, month, start))
							yield return day;
					break;
				}
			default:
				// Secondly through daily periods are single instants: the period start is kept if
				// it passes the filters, and BYDAY ordinals play no part.
				if (MatchesMonth(periodStart) && MatchesMonthDay(periodStart) && (ByDay.Count == 0 || ByDay.Any(d => d.Day == periodStart.DayOfWeek)))
					yield return periodStart;
				break;
		}
	}

	private IEnumerable<DateTime> DaysOfMonth(int year, int month, DateTime start)
	{
		int daysInMonth = DateTime.DaysInMonth(year, month);
		var first = new DateTime(year, month, 1, start.Hour, start.Minute, start.Second, start.Kind);
		if (ByMonthDay.Count > 0)
		{
			// BYMONTHDAY sets the days and BYDAY only filters them; days that fall past the
			// month's length are dropped.
			foreach (int monthDay in ByMonthDay.Select(d => d < 0 ? daysInMonth + d + 1 : d).Where(d => d >= 1 && d <= daysInMonth).Distinct().OrderBy(d => d))
			{
				var day = first.AddDays(monthDay - 1);
				if (ByDay.Count == 0 || ByDay.Any(d => d.Day == day.DayOfWeek))
					yield return day;
			}
		}
		else if (ByDay.Count > 0)
		{
			// With BYDAY only, ordinals count within this month.
			foreach (var day in WeekdaysIn(first, first.AddDays(daysInMonth - 1), start))
				yield return day;
		}
		else if (start.Day <= daysInMonth)
		{
			// Without BY parts, the start's day number is used; a 31st start yields nothing in a
			// 30-day month.
			yield return first.AddDays(start.Day - 1);
		}
	}

	/// <summary>The days between the dates (inclusive) matching BYDAY, ordinals counted within that span.</summary>
	private IEnumerable<DateTime> WeekdaysIn(DateTime from, DateTime to, DateTime start)
	{
		var all = new List<DateTime>();
		// Each day keeps the start's time of day, so candidates line up with RecurrenceStart.
		for (var day = new DateTime(from.Year, from.Month, from.Day, start.Hour, start.Minute, start.Second, start.Kind); day.Date <= to.Date; day = day.AddDays(1))
			all.Add(day);
		// A sorted set merges days picked by more than one entry and returns them in order.
		var result = new SortedSet<DateTime>();
		foreach (var weekDay in ByDay)
		{
			var matching = all.Where(d => d.DayOfWeek == weekDay.Day).ToList();
			if (weekDay.OrderWeek == 0)
				result.UnionWith(matching);
			else if (weekDay.OrderWeek > 0 && weekDay.OrderWeek <= matching.Count)
				result.Add(matching[weekDay.OrderWeek - 1]);
			else if (weekDay.OrderWeek < 0 && -weekDay.OrderWeek <= matching.Count)
				result.Add(matching[matching.Count + weekDay.OrderWeek]);
		}
		return result;
	}

	private bool MatchesMonth(DateTime day) => ByMonth.Count == 0 || ByMonth.Contains(day.Month);

	private bool MatchesMonthDay(DateTime day)
	{
		if (ByMonthDay.Count == 0)
			return true;
		int daysInMonth = DateTime.DaysInMonth(day.Year, day.Month);
		return ByMonthDay.Any(d => (d < 0 ? daysInMonth + d + 1 : d) == day.Day);
	}

	/// <summary>The rule as an RRULE value, e.g. FREQ=WEEKLY;BYDAY=MO,WE.</summary>
	public override string ToString()
	{
		if (Frequency == RecurrenceFrequency.None)
			return string.Empty;
		var sb = new StringBuilder("FREQ=").Append(Frequency.ToString().ToUpperInvariant());
		if (Interval > 1)
			sb.Append(";INTERVAL=").Append(Interval.ToString(CultureInfo.InvariantCulture));
		// COUNT wins over UNTIL; a non-UTC UNTIL is written as a date only, so its time of day is
		// lost.
		if (Count > 0)
			sb.Append(";COUNT=").Append(Count.ToString(CultureInfo.InvariantCulture));
		else if (Until != DateTime.MaxValue)
			sb.Append(";UNTIL=").Append(Until.Kind == DateTimeKind.Utc ? Until.ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture) : Until.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
		Append(sb, ByRulePart.ByMonth, ByMonth.Select(m => m.ToString(CultureInfo.InvariantCulture)));
		Append(sb, ByRulePart.ByMonthDay, ByMonthDay.Select(d => d.ToString(CultureInfo.InvariantCulture)));
		Append(sb, ByRulePart.ByDay, ByDay.Select(d => d.ToString()));
		Append(sb, ByRulePart.BySetPos, BySetPos.Select(p => p.ToString(CultureInfo.InvariantCulture)));
		if (WeekStart != DayOfWeek.Monday)
			sb.Append(";WKST=").Append(new WeekDayNum(WeekStart).ToString());
		return sb.ToString();
	}

	private static void Append(StringBuilder sb, ByRulePart part, IEnumerable<string> values)
	{
		string joined = string.Join(",", values);
		// A part with no values is left out entirely.
		if (joined.Length != 0)
			sb.Append(';').Append(part.ToString().ToUpperInvariant()).Append('=').Append(joined);
	}

	/// <summary>Reads an RRULE value.</summary>
	/// <exception cref="FormatException">The value is not a recurrence rule.</exception>
	public static RecurrenceRule Parse(string value)
	{
		var rule = new RecurrenceRule();
		// Empty parts are skipped, and names this class does not know are ignored.
		foreach (var part in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int equals = part.IndexOf('=');
			// Zero or less means there is no '=' or the name before it is empty.
			if (equals <= 0)
				throw new FormatException($"'{part}' is not a rule part.");
			string name = part.Substring(0, equals).Trim().ToUpperInvariant();
			string text = part.Substring(equals + 1).Trim();
			var list = text.Split(',');
			switch (name)
			{
				case "FREQ":
					// Matching is case-insensitive, so FREQ=weekly is read as Weekly.
					rule.Frequency = (RecurrenceFrequency)Enum.Parse(typeof(RecurrenceFrequency), text, true);
					break;
				case "INTERVAL":
					rule.Interval = int.Parse(text, CultureInfo.InvariantCulture);
					break;
				case "COUNT":
					rule.Count = int.Parse(text, CultureInfo.InvariantCulture);
					break;
				case "UNTIL":
					// Eight characters or fewer are read as a date with unspecified kind; longer
					// values drop a trailing Z and take the UTC kind only when the Z was there.
					rule.Until = text.Length <= 8
						? DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture)
						: DateTime.SpecifyKind(DateTime.ParseExact(text.TrimEnd('Z', 'z'), "yyyyMMddTHHmmss", CultureInfo.InvariantCulture), text.EndsWith("Z", StringComparison.OrdinalIgnoreCase) ? DateTimeKind.Utc : DateTimeKind.Unspecified);
					break;
				case "BYDAY":
					rule.ByDay.AddRange(list.Select(WeekDayNum.Parse));
					break;
				case "BYMONTHDAY":
					rule.ByMonthDay.AddRange(list.Select(v => int.Parse(v, CultureInfo.InvariantCulture)));
					break;
				case "BYMONTH":
					rule.ByMonth.AddRange(list.Select(v => int.Parse(v, CultureInfo.InvariantCulture)));
					break;
				case "BYSETPOS":
					rule.BySetPos.AddRange(list.Select(v => int.Parse(v, CultureInfo.InvariantCulture)));
					break;
				case "WKST":
					// Only the weekday of the value is kept.
					rule.WeekStart = WeekDayNum.Parse(text).Day;
					break;
			}
		}
		return rule;
	}
}
