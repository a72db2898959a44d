namespace MailClient.Schedule.TimeZone;

/// <summary>Converts times between time zones, with <see cref="Floating"/> standing for times read in the local zone.</summary>
public static class TimeZoneConvert
{
	/// <summary>The zone of floating times (iCalendar times without a zone): they are read as local time wherever the user is.</summary>
	public static TimeZoneInfo Floating { get; } = TimeZoneInfo.CreateCustomTimeZone("Floating", TimeSpan.Zero, "Floating", "Floating");

	private static TimeZoneInfo Resolve(TimeZoneInfo? zone)
		=> zone == null || ReferenceEquals(zone, Floating) || zone.Id == Floating.Id ? TimeZoneInfo.Local : zone;

	/// <summary>The UTC time of <paramref name="time"/> read in <paramref name="zone"/>.</summary>
	public static DateTime ConvertTimeToUtc(this DateTime time, TimeZoneInfo? zone)
	{
		if (time == DateTime.MinValue || time == DateTime.MaxValue || time.Kind == DateTimeKind.Utc)
			return DateTime.SpecifyKind(time, DateTimeKind.Utc);
		var source = Resolve(zone);
		var unspecified = DateTime.SpecifyKind(time, DateTimeKind.Unspecified);
		if (source.IsInvalidTime(unspecified))
			unspecified = unspecified.AddHours(1);
		return TimeZoneInfo.ConvertTimeToUtc(unspecified, source);
	}

	/// <summary>The time in <paramref name="zone"/> of the UTC time <paramref name="utc"/>.</summary>
	public static DateTime ConvertTimeFromUtc(DateTime utc, TimeZoneInfo? zone)
	{
		if (utc == DateTime.MinValue || utc == DateTime.MaxValue)
			return utc;
		var result = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), Resolve(zone));
		return ReferenceEquals(Resolve(zone), TimeZoneInfo.Local) ? DateTime.SpecifyKind(result, DateTimeKind.Local) : DateTime.SpecifyKind(result, DateTimeKind.Unspecified);
	}

	/// <summary>The local time of <paramref name="time"/> read in <paramref name="zone"/>.</summary>
	public static DateTime ConvertTimeToLocalTimeZone(TimeZoneInfo? zone, DateTime time)
		=> ConvertTimeToTimeZone(zone, time, TimeZoneInfo.Local);

	/// <summary>The time in <paramref name="to"/> of <paramref name="time"/> read in <paramref name="from"/>.</summary>
	public static DateTime ConvertTimeToTimeZone(TimeZoneInfo? from, DateTime time, TimeZoneInfo? to)
	{
		if (time == DateTime.MinValue || time == DateTime.MaxValue)
			return time;
		var utc = ConvertTimeToUtc(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), from);
		if (to != null && to.Id == TimeZoneInfo.Utc.Id)
			return utc;
		return ConvertTimeFromUtc(utc, to);
	}
}
