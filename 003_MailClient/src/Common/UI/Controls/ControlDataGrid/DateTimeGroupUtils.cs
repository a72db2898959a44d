namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Builds the group intervals of date and size columns. The intervals are computed from the
/// current date each time, in ascending order, each with an exclusive upper boundary.
/// </summary>
public static class DateTimeGroupUtils
{
	/// <summary>
	/// Due dates: today, tomorrow, the rest of this week, next week and later. With
	/// <paramref name="includeAllFilter"/> the list also has the items without a date (DateTime.MinValue)
	/// and the overdue ones, so every item finds a group.
	/// </summary>
	public static List<GroupInterval> GetGroupIntervalsForAgenda(bool includeAllFilter)
	{
		var today = DateTime.Today;
		var result = new List<GroupInterval>();
		if (includeAllFilter)
		{
			result.Add(new GroupInterval(DateTime.MinValue.AddTicks(1), DataGridTexts.NoDate));
			result.Add(new GroupInterval(today, DataGridTexts.Overdue));
		}
		AddFutureIntervals(result, today);
		return result;
	}

	/// <summary>
	/// Due dates including the past: older, last week, earlier this week, yesterday, then the
	/// agenda groups.
	/// </summary>
	public static List<GroupInterval> GetGroupIntervalsForAgendaWithPast()
	{
		var today = DateTime.Today;
		var result = new List<GroupInterval>
		{
			new GroupInterval(DateTime.MinValue.AddTicks(1), DataGridTexts.NoDate),
		};
		AddPastIntervals(result, today);
		AddFutureIntervals(result, today);
		return result;
	}

	/// <summary>
	/// Dates stored in local time (received, created): older, last month, earlier this month,
	/// last week, earlier this week, yesterday, today and future.
	/// </summary>
	public static List<GroupInterval> GetGroupIntervalsForLocalDate()
	{
		var today = DateTime.Today;
		var result = new List<GroupInterval>();
		AddPastIntervals(result, today);
		result.Add(new GroupInterval(today.AddDays(1), DataGridTexts.Today));
		result.Add(new GroupInterval(null, DataGridTexts.Future));
		return result;
	}

	/// <summary>
	/// The same groups as <see cref="GetGroupIntervalsForLocalDate"/> for dates stored in UTC: the
	/// boundaries are the local day starts converted to UTC.
	/// </summary>
	public static List<GroupInterval> GetGroupIntervalsForUniversalDate()
	{
		return GetGroupIntervalsForLocalDate()
			.Select(g => new GroupInterval(g.UpperBoundary is DateTime d ? DateTime.SpecifyKind(d, DateTimeKind.Local).ToUniversalTime() : null, g.Text))
			.ToList();
	}

	/// <summary>
	/// Sizes in bytes: tiny, small, medium, large and huge.
	/// </summary>
	public static List<GroupInterval> GetGroupIntervalsForSize()
	{
		return new List<GroupInterval>
		{
			new GroupInterval(10 * 1024, DataGridTexts.SizeTiny),
			new GroupInterval(100 * 1024, DataGridTexts.SizeSmall),
			new GroupInterval(1024 * 1024, DataGridTexts.SizeMedium),
			new GroupInterval(5 * 1024 * 1024, DataGridTexts.SizeLarge),
			new GroupInterval(null, DataGridTexts.SizeHuge),
		};
	}

	private static DateTime StartOfWeek(DateTime day)
	{
		var firstDay = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
		int diff = (7 + (day.DayOfWeek - firstDay)) % 7;
		return day.AddDays(-diff).Date;
	}

	private static void AddPastIntervals(List<GroupInterval> result, DateTime today)
	{
		var yesterday = today.AddDays(-1);
		var thisWeek = StartOfWeek(today);
		var lastWeek = thisWeek.AddDays(-7);
		var thisMonth = new DateTime(today.Year, today.Month, 1);
		var lastMonth = thisMonth.AddMonths(-1);

		// Each boundary must be above the previous one; a period that is empty today (this week
		// starting yesterday, for example) is left out.
		var boundaries = new List<(DateTime Upper, string Text)>
		{
			(Min(lastMonth, lastWeek), DataGridTexts.Older),
			(Min(thisMonth, lastWeek), DataGridTexts.LastMonth),
			(lastWeek, DataGridTexts.EarlierThisMonth),
			(thisWeek, DataGridTexts.LastWeek),
			(yesterday, DataGridTexts.EarlierThisWeek),
			(today, DataGridTexts.Yesterday),
		};

		DateTime previous = DateTime.MinValue;
		foreach (var (upper, text) in boundaries)
		{
			if (upper > previous)
			{
				result.Add(new GroupInterval(upper, text));
				previous = upper;
			}
		}
	}

	private static void AddFutureIntervals(List<GroupInterval> result, DateTime today)
	{
		var tomorrow = today.AddDays(1);
		var dayAfterTomorrow = today.AddDays(2);
		var nextWeek = StartOfWeek(today).AddDays(7);
		var weekAfterNext = nextWeek.AddDays(7);

		result.Add(new GroupInterval(tomorrow, DataGridTexts.Today));
		result.Add(new GroupInterval(dayAfterTomorrow, DataGridTexts.Tomorrow));
		if (nextWeek > dayAfterTomorrow)
			result.Add(new GroupInterval(nextWeek, DataGridTexts.LaterThisWeek));
		result.Add(new GroupInterval(Max(weekAfterNext, dayAfterTomorrow), DataGridTexts.NextWeek));
		result.Add(new GroupInterval(DateTime.MaxValue.AddSeconds(-1), DataGridTexts.Later));
	}

	private static DateTime Min(DateTime a, DateTime b) => a < b ? a : b;

	private static DateTime Max(DateTime a, DateTime b) => a > b ? a : b;
}
